/*
 * Checks ModelLoader through the stubs: each test gets a fresh temporary folder as
 * persistentDataPath, a one-node glTF saved as Files/CesiumMilkTruck.gltf, and a new loader. The
 * stubbed scene list is static, so Shown relies on Find taking the last object named Model.
 */
using System.Net;
using System.Numerics;
using UnityEngine;
using Xunit;

public class ModelLoaderTests
{
    const string Gltf = """{"asset":{"version":"2.0"},"scene":0,"scenes":[{"nodes":[0]}],"nodes":[{"name":"Cab"}]}""";
    readonly string files = Directory.CreateDirectory(Path.GetTempPath() + Guid.NewGuid() + "/Files").FullName;
    readonly ModelLoader loader;

    public ModelLoaderTests()
    {
        Application.persistentDataPath = Path.GetDirectoryName(files);
        File.WriteAllText(files + "/CesiumMilkTruck.gltf", Gltf);
        loader = new GameObject("Loader").AddComponent<ModelLoader>();
    }

    static Transform Shown()
    {
        return Assert.Single(GameObject.Find("Model").transform.Cast<Transform>());
    }

    [Fact]
    public void DownloadFetchesOnceThenLoadsFromTheCache()
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8417/");
        listener.Start();
        // Answers exactly one request with the glTF text, so only the first download can reach the
        // server.
        Task.Run(() => listener.GetContext().Response.Close(System.Text.Encoding.UTF8.GetBytes(Gltf), true));

        loader.DownloadFile("http://127.0.0.1:8417/Remote.gltf");
        Transform fetched = Shown();
        Assert.Equal("Cab", Assert.Single(fetched.Cast<Transform>()).gameObject.name);

        listener.Stop();
        loader.DownloadFile("http://127.0.0.1:8417/Other.gltf");
        Assert.False(File.Exists(files + "/Other.gltf"));
        Assert.Same(fetched, Shown());

        // The listener is stopped, so a new model here is expected to come from the Remote.gltf
        // saved by the first download.
        loader.DownloadFile("http://127.0.0.1:8417/Remote.gltf");
        Assert.NotSame(fetched, Shown());
    }

    [Fact]
    public void LocalShowsTheTruckAndTheViewsUndoEachOther()
    {
        loader.LoadModelLocal();
        Transform truck = Shown();
        Assert.Equal("CesiumMilkTruck", truck.gameObject.name);
        loader.TopView();
        Assert.Equal(new Vector3(0, 270, 0), truck.eulerAngles);
        loader.SideView();
        // The stub's Rotate adds angles without wrapping, so going from (0,270,0) to (0,0,90)
        // means the views rotated by (0,-270,90) in total.
        Assert.Equal(new Vector3(0, 0, 90), truck.eulerAngles);
        loader.SideView();
        Assert.Equal(Vector3.Zero, truck.eulerAngles);
    }
}
