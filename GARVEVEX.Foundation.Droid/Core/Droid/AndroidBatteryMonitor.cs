using Android.App;
using Android.Content;
using GARVEVEX.Foundation.Core.Interfaces;

namespace GARVEVEX.Foundation.Core.Droid
{
    /// <summary>
    /// Follows the battery through its broadcast while started (Start/Stop follow the main
    /// activity); the platform service hands out the one instance.
    /// </summary>
    public class AndroidBatteryMonitor : BroadcastReceiver, IBatteryMonitor
    {
        public static AndroidBatteryMonitor Instance { get; } = new AndroidBatteryMonitor();

        private bool started;

        public int BatteryLevel { get; private set; }
        public bool IsBatteryCharging { get; private set; }

        public static void Start()
        {
            if (Instance.started)
                return;
            Instance.started = true;
            Instance.Update(Application.Context.RegisterReceiver(Instance, new IntentFilter(Intent.ActionBatteryChanged)));
        }

        public static void Stop()
        {
            if (!Instance.started)
                return;
            Instance.started = false;
            Application.Context.UnregisterReceiver(Instance);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            Update(intent);
        }

        private void Update(Intent intent)
        {
            if (intent == null)
                return;
            var scale = intent.GetIntExtra("scale", 100);
            BatteryLevel = scale > 0 ? intent.GetIntExtra("level", 0) * 100 / scale : 0;
            IsBatteryCharging = intent.GetIntExtra("plugged", 0) != 0;
        }
    }
}
