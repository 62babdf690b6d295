// SpecialAttackManager.GetNowRateの番号
public static class RATE_TYPE {
	/// <summary>
	/// Plain int constants rather than an enum, so they pass as ints with no cast.
	/// </summary>
	public const int ATTACK_POWER = 0;
	public const int ATTACK_SPEED = 1;
}
