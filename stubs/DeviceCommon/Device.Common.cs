// Stand-in for the device key-hijack/decode service binding (Device.Common): types part 006 names and no part holds; no device service behind them.
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Device.Common
{
	public interface IHiJackService : IInterface
	{
		string CurrentKCMapFile { get; }
		bool IsDirectInputStyle { get; }
		bool IsFinishedHandle { get; }
		bool IsKeyControlMode { get; }
		bool IsUsingUnifiedKeycode { get; }
		int TestMode { get; }

		void BroadcastKey (string p0, string p1, KeyEvent p2);
		int ChangeKCMapFile (string p0, byte [] p1);
		bool ChangeKCMapFileToDefault ();
		void ChangeTrayIcon (KeyEvent p0);
		HiJackData [] GetAllHiJackData ();
		HijackingKeys [] GetHijackingKeys ();
		bool HasHardwareKey (int p0);
		bool HasWakeupRes (KeyEvent p0);
		bool HijackingKey (KeyEvent p0, bool p1);
		bool IsWakeupRes (int p0);
		void PerformKeyPressFeedback (KeyEvent p0);
		bool RemoveKCMapFile ();
		int SetAllHiJackData (HiJackData [] p0);
		bool SetDirectInputStyle (bool p0);
		bool SetFixedNumberMode (bool p0);
		bool SetKeyControlMode (bool p0);
		bool SetWakeupRes (int p0, bool p1);
		void UpdateMetaState (KeyEvent p0, bool p1);
		void UseUnifiedKeycode (bool p0);
	}

	public sealed class HiJackData : Java.Lang.Object
	{
	}

	public sealed class HijackingKeys : Java.Lang.Object
	{
	}

	public interface IDecodeStateCallback : IJavaObject
	{
	}

	public abstract class DecodeStateCallbackStub : Binder, IDecodeStateCallback
	{
		protected DecodeStateCallbackStub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract void OnChangedState (int p0);
	}
}
