// Stand-in for the Unity engine: a scene of GameObjects, only what ModelLoader and its start call.
using System.Collections;
using System.Numerics;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public static List<GameObject> scene = new();
    public string name;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        scene.Add(this);
    }

    public static GameObject Find(string name)
    {
        return scene.FindLast(found => found.name == name);
    }

    public T AddComponent<T>() where T : new()
    {
        T component = new T();
        // Start runs at once and only if it is non-public; Unity calls it before the first frame.
        typeof(T).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
        return component;
    }
}

public class Transform : IEnumerable
{
    public GameObject gameObject;
    public Transform parent;
    public Vector3 eulerAngles;

    public void SetParent(Transform parent)
    {
        this.parent = parent;
    }

    public void Rotate(float x, float y, float z)
    {
        eulerAngles += new Vector3(x, y, z);
    }

    public IEnumerator GetEnumerator()
    {
        return GameObject.scene.Select(found => found.transform).Where(child => child.parent == this).ToList().GetEnumerator();
    }
}

public class MonoBehaviour
{
    public static void Destroy(GameObject gameObject)
    {
        GameObject.scene.Remove(gameObject);
    }

    public void StartCoroutine(IEnumerator routine)
    {
        // Runs the coroutine to its end at once; Unity resumes it frame by frame.
        while (routine.MoveNext())
        {
        }
    }
}

public static class Application
{
    public static string persistentDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}
