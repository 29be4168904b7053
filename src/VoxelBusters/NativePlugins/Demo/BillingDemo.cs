/*
 * A billing demo with no members of its own; its behaviour all comes from NPDisabledFeatureDemo.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins.Internal;

namespace VoxelBusters.NativePlugins.Demo
{
    public class BillingDemo : NPDisabledFeatureDemo
    {

    }
}
