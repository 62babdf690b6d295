// Stand-in for the device's local notifications: records what is scheduled and prints it and each cancel; nothing is shown.
using System;
using System.Collections.Generic;

namespace Notifications
{
    public static class LocalNotifications
    {
        public static readonly List<string> Scheduled = new List<string>();

        public static void Schedule(string message, int delaySeconds)
        {
            Scheduled.Add(message);
            Console.WriteLine("Notification in " + delaySeconds + "s: " + message);
        }

        public static void CancelAll()
        {
            Console.WriteLine("Notifications cancelled: " + Scheduled.Count);
            Scheduled.Clear();
        }
    }
}
