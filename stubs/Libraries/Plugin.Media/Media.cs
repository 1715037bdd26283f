// Stand-in for Plugin.Media: the camera and gallery are the host's; it hands a file path through the Choose hook, or nothing (cancelled).
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice { Rear, Front }

    public class StoreCameraMediaOptions
    {
        public CameraDevice DefaultCamera { get; set; }
    }

    public class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        public void Dispose()
        {
        }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsPickPhotoSupported { get; }
        bool IsPickVideoSupported { get; }
        Task<MediaFile> PickPhotoAsync();
        Task<MediaFile> PickVideoAsync();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    public class MediaImplementation : IMedia
    {
        /// <summary>
        /// Set by the host: given "photo", "video" or "camera", the path of the file the user
        /// chose or took, or null when the user cancelled.
        /// </summary>
        public Func<string, Task<string>> Choose { get; set; }

        public bool IsCameraAvailable => true;
        public bool IsPickPhotoSupported => true;
        public bool IsPickVideoSupported => true;

        public Task<MediaFile> PickPhotoAsync() => Get("photo");
        public Task<MediaFile> PickVideoAsync() => Get("video");
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Get("camera");

        async Task<MediaFile> Get(string kind)
        {
            var path = Choose == null ? null : await Choose(kind);
            if (path == null)
                throw new OperationCanceledException();
            return new MediaFile(path);
        }
    }

    public static class CrossMedia
    {
        public static IMedia Current { get; set; } = new MediaImplementation();
    }
}
