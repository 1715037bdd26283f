// Stand-in for Plugin.Permissions.Abstractions: the permission names.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Camera, Location, Phone, Storage }
}
