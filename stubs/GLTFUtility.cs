// Stand-in for GLTFUtility's importer: SharpGLTF.Core reads the file, a GameObject stands for each node.
using SharpGLTF.Schema2;
using UnityEngine;

namespace Siccity.GLTFUtility;

public static class Importer
{
    public static GameObject LoadFromFile(string path)
    {
        return AddNodes(ModelRoot.Load(path).DefaultScene.VisualChildren, new GameObject(Path.GetFileNameWithoutExtension(path)));
    }

    static GameObject AddNodes(IEnumerable<Node> nodes, GameObject parent)
    {
        foreach (Node node in nodes)
        {
            AddNodes(node.VisualChildren, new GameObject(node.Name)).transform.SetParent(parent.transform);
        }
        return parent;
    }
}
