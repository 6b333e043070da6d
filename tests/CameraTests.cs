/*
 * Checks that RCC_CameraConfig sizes the RCC_Camera from the vehicle's bounds, copes with a scene
 * that has no camera, and measures only body renderers. The tests share static scene, time and
 * prefs state, which is why parallel test runs are turned off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CameraTests
{
    [Theory]
    [InlineData(2, 1.5f, 4.5f, true, "2.7/1.125")]
    [InlineData(1, 0.5f, 1, true, "0.6/1")]
    [InlineData(2, 1.5f, 4.5f, false, "10/5")]
    public void AwakeSizesTheCameraToTheVehicle(float x, float y, float z, bool automatic, string camera)
    {
        Level level = Level.Load(4, x, y, z);
        level.config.automatic = automatic;
        // The vehicle's yaw must come through Awake and SetCameraSettings unchanged.
        Quaternion yaw = new Quaternion { y = 0.38f, w = 0.92f };
        level.config.transform.rotation = yaw;
        Engine.Frame(0);
        level.Do("SetCameraSettings");
        Assert.Contains($"camera={camera} ", level.State());
        Assert.Equal(yaw, level.config.transform.rotation);
    }

    [Fact]
    public void SetCameraSettingsWithNoCameraInTheScene()
    {
        // Loading scene 0 empties the object list, so no RCC_Camera exists; the test passes if no
        // exception is thrown.
        Level.LoadScene(0);
        new GameObject().AddComponent<RCC_CameraConfig>().SetCameraSettings();
    }

    static void Part<T>(GameObject vehicle, float x, float size) where T : Renderer, new()
    {
        GameObject part = new GameObject();
        part.transform.parent = vehicle.transform;
        part.AddComponent<T>().bounds = new Bounds(new Vector3(x, 0, 0), new Vector3(size, size, size));
    }

    [Fact]
    public void MaxBoundsExtentCountsOnlyBodyRenderers()
    {
        GameObject vehicle = new GameObject();
        // With no renderers the result is 0.
        Assert.Equal(0, RCC_CameraConfig.MaxBoundsExtent(vehicle.transform));
        Part<Renderer>(vehicle, 10, 2);
        Assert.Equal(1, RCC_CameraConfig.MaxBoundsExtent(vehicle.transform));
        // Boxes at 10 and 14 with side 2 span 9 to 15 on x, a width of 6 and an extent of 3; the
        // side-100 trail and particle boxes would give 50 if they were counted.
        Part<Renderer>(vehicle, 14, 2);
        Part<TrailRenderer>(vehicle, 0, 100);
        Part<ParticleRenderer>(vehicle, 0, 100);
        Part<ParticleSystemRenderer>(vehicle, 0, 100);
        Assert.Equal(3, RCC_CameraConfig.MaxBoundsExtent(vehicle.transform));
    }
}
