// Stand-in for the Android runtime (Mono.Android): java.lang boxed values, strings and classes, held in managed fields.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public abstract class Number : Object
	{
		readonly double value;

		protected Number (double value)
		{
			this.value = value;
		}

		public int IntValue () => (int) value;
		public float FloatValue () => (float) value;
		public double DoubleValue () => value;
	}

	public sealed class Integer : Number
	{
		public Integer (int value) : base (value)
		{
		}
	}

	public sealed class Short : Number
	{
		public Short (short value) : base (value)
		{
		}

		public short ShortValue () => (short) DoubleValue ();
	}

	public sealed class Float : Number
	{
		public Float (float value) : base (value)
		{
		}
	}

	public sealed class Double : Number
	{
		public Double (double value) : base (value)
		{
		}
	}

	public sealed class Boolean : Object
	{
		readonly bool value;

		public Boolean (bool value)
		{
			this.value = value;
		}

		public bool BooleanValue () => value;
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
