// Stand-in for the native plug-in's device dialogs and demo types (NPBinding, VoxelBusters.*): an
// alert is printed and answered with its button; the other types are empty.
using System;

public static class NPBinding
{
    public static VoxelBusters.NativePlugins.Internal.UI UI = new VoxelBusters.NativePlugins.Internal.UI();
}

namespace VoxelBusters.NativePlugins.Internal
{
    public class UI
    {
        public void ShowAlertDialogWithSingleButton(string title, string message, string button, Action<string> onCompletion)
        {
            Console.WriteLine($"alert {title}: {message} [{button}]");
            onCompletion(button);
        }
    }
}

namespace VoxelBusters.NativePlugins
{
    public class AddressBookContact
    {
    }
}

namespace VoxelBusters.NativePlugins.Demo
{
    public class NPDisabledFeatureDemo : UnityEngine.MonoBehaviour
    {
    }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView
    {
    }
}
