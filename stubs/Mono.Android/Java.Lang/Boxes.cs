// Stand-in for the Android runtime (Mono.Android): java.lang boxed values, strings and classes, held in managed fields.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public abstract class Number : Object
	{
		protected Number ()
		{
		}

		protected Number (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract int IntValue ();
		public abstract float FloatValue ();
		public abstract double DoubleValue ();
	}

	public sealed class Integer : Number
	{
		readonly int value;

		public Integer (int value)
		{
			this.value = value;
		}

		public override int IntValue () => value;
		public override float FloatValue () => value;
		public override double DoubleValue () => value;
		public override string ToString () => value.ToString ();
	}

	public sealed class Short : Number
	{
		readonly short value;

		public Short (short value)
		{
			this.value = value;
		}

		public short ShortValue () => value;
		public override int IntValue () => value;
		public override float FloatValue () => value;
		public override double DoubleValue () => value;
		public override string ToString () => value.ToString ();
	}

	public sealed class Float : Number
	{
		readonly float value;

		public Float (float value)
		{
			this.value = value;
		}

		public override int IntValue () => (int) value;
		public override float FloatValue () => value;
		public override double DoubleValue () => value;
		public override string ToString () => value.ToString ();
	}

	public sealed class Double : Number
	{
		readonly double value;

		public Double (double value)
		{
			this.value = value;
		}

		public override int IntValue () => (int) value;
		public override float FloatValue () => (float) value;
		public override double DoubleValue () => value;
		public override string ToString () => value.ToString ();
	}

	public sealed class Boolean : Object
	{
		readonly bool value;

		public Boolean (bool value)
		{
			this.value = value;
		}

		public bool BooleanValue () => value;
		public override string ToString () => value ? "true" : "false";
	}

	public sealed class String : Object
	{
		readonly string value;

		public String (string value)
		{
			this.value = value;
		}

		public override string ToString () => value;
	}

	public sealed class Class : Object
	{
		public Class (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static Class FromType (Type type) => null;
	}

	public interface IIterable : IJavaObject
	{
	}

	public interface IRunnable : IJavaObject
	{
		void Run ();
	}
}
