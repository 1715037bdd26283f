// Stand-in for Android's main thread (the looper): one thread runs every posted action in turn.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace AndroidHost
{
	sealed class MainLoop : SynchronizationContext
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		int running;

		public Thread Thread { get; private set; }

		/// <summary>True while no action waits or runs.</summary>
		public bool Idle => queue.Count == 0 && Volatile.Read (ref running) == 0;

		/// <summary>An exception that escaped an action (the app crashed).</summary>
		public event Action<Exception> Crashed;

		/// <summary>A looper that has quit drops what is posted to it, as Android's does.</summary>
		public override void Post (SendOrPostCallback d, object state)
		{
			try { queue.Add (() => d (state)); } catch (InvalidOperationException) { }
		}

		public override void Send (SendOrPostCallback d, object state)
		{
			if (Thread.CurrentThread == Thread) {
				d (state);
				return;
			}
			using (var done = new ManualResetEventSlim ()) {
				Exception error = null;
				queue.Add (() => {
					try { d (state); } catch (Exception e) { error = e; } finally { done.Set (); }
				});
				done.Wait ();
				if (error != null)
					throw error;
			}
		}

		public override SynchronizationContext CreateCopy () => this;

		/// <summary>Runs actions on the calling thread until Stop.</summary>
		public void Run ()
		{
			Thread = Thread.CurrentThread;
			SetSynchronizationContext (this);
			foreach (var action in queue.GetConsumingEnumerable ()) {
				Interlocked.Increment (ref running);
				try {
					action ();
				} catch (Exception e) {
					Crashed?.Invoke (e);
				} finally {
					Interlocked.Decrement (ref running);
				}
			}
		}

		public void Stop () => queue.CompleteAdding ();

		/// <summary>Waits until the app has settled: the loop idle for a moment (at most the timeout).</summary>
		public void WaitIdle (TimeSpan timeout)
		{
			var end = DateTime.UtcNow + timeout;
			var quietSince = DateTime.UtcNow;
			while (DateTime.UtcNow < end) {
				if (!Idle)
					quietSince = DateTime.UtcNow;
				else if (DateTime.UtcNow - quietSince > TimeSpan.FromMilliseconds (300))
					return;
				Thread.Sleep (20);
			}
		}
	}
}
