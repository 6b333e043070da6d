using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CameraTests
{
    static void NewScene()
    {
        AsyncOperation load = SceneManager.LoadSceneAsync(0);
        while (!load.isDone)
            Engine.Frame(0);
    }

    static T Part<T>(GameObject vehicle, float x, float size) where T : Renderer, new()
    {
        GameObject part = new GameObject();
        part.transform.parent = vehicle.transform;
        T renderer = part.AddComponent<T>();
        renderer.bounds = new Bounds(new Vector3(x, 0, 0), new Vector3(size, size, size));
        return renderer;
    }

    static RCC_CameraConfig Vehicle(float x, float y, float z)
    {
        NewScene();
        GameObject vehicle = new GameObject();
        Part<Renderer>(vehicle, 0, 0).bounds = new Bounds(new Vector3(0, y / 2, 0), new Vector3(x, y, z));
        vehicle.AddComponent<TrailRenderer>().bounds = new Bounds(new Vector3(0, 0, -50), new Vector3(1, 1, 90));
        return vehicle.AddComponent<RCC_CameraConfig>();
    }

    [Theory]
    [InlineData(2, 1.5f, 4.5f, true, 2.7f, 1.125f)]
    [InlineData(1, 0.5f, 1, true, 0.6f, 1)]
    [InlineData(2, 1.5f, 4.5f, false, 10, 5)]
    public void AwakeSizesTheCameraToTheVehicle(float x, float y, float z, bool automatic, float distance, float height)
    {
        RCC_CameraConfig config = Vehicle(x, y, z);
        config.automatic = automatic;
        Quaternion yaw = new Quaternion(0, 0.38f, 0, 0.92f);
        config.transform.rotation = yaw;
        Engine.Frame(0);
        Assert.Equal(distance, config.distance, 4);
        Assert.Equal(height, config.height, 4);
        Assert.Equal(yaw, config.transform.rotation);
    }

    [Fact]
    public void MaxBoundsExtentCountsOnlyBodyRenderers()
    {
        GameObject vehicle = new GameObject();
        Assert.Equal(0, RCC_CameraConfig.MaxBoundsExtent(vehicle.transform));
        Part<Renderer>(vehicle, 10, 2);
        Assert.Equal(1, RCC_CameraConfig.MaxBoundsExtent(vehicle.transform));
        Part<Renderer>(vehicle, 14, 2);
        Part<TrailRenderer>(vehicle, 0, 100);
        Part<ParticleRenderer>(vehicle, 0, 100);
        Part<ParticleSystemRenderer>(vehicle, 0, 100);
        Assert.Equal(3, RCC_CameraConfig.MaxBoundsExtent(vehicle.transform));
    }

    [Fact]
    public void SetCameraSettingsHandsDistanceAndHeightToTheSceneCamera()
    {
        RCC_CameraConfig config = Vehicle(2, 1.5f, 4.5f);
        config.SetCameraSettings();
        RCC_Camera camera = new GameObject().AddComponent<RCC_Camera>();
        Engine.Frame(0);
        config.SetCameraSettings();
        Assert.Equal(2.7f, camera.TPSDistance, 4);
        Assert.Equal(1.125f, camera.TPSHeight, 4);
    }
}
