// Stand-in for the Android runtime (Mono.Android): java.io.File as a path on the machine.
namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File (string pathname)
		{
			Path = pathname;
		}

		public File (File parent, string child) : this (System.IO.Path.Combine (parent.Path, child))
		{
		}

		public File (string parent, string child) : this (System.IO.Path.Combine (parent, child))
		{
		}

		public string Path { get; }
		public string AbsolutePath => System.IO.Path.GetFullPath (Path);
		public string Name => System.IO.Path.GetFileName (Path);

		public bool Exists () => System.IO.File.Exists (Path) || System.IO.Directory.Exists (Path);

		public override string ToString () => Path;
	}

	public class IOException : Java.Lang.Exception
	{
		public IOException (string message) : base (message)
		{
		}
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException (string message) : base (message)
		{
		}
	}
}
