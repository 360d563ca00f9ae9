// The start: the engine's part, then the arguments as button presses.
using UnityEngine;

ModelLoader loader = new GameObject("Loader").AddComponent<ModelLoader>();
for (int i = 0; i < args.Length; i++)
{
    string press = args[i];
    // "download" and "load" take the following argument as their value and skip past it through
    // ++i.
    if (press == "download") loader.DownloadFile(args[++i]);
    if (press == "load") loader.LoadModel(args[++i]);
    if (press == "local") loader.LoadModelLocal();
    if (press == "top") loader.TopView();
    if (press == "side") loader.SideView();
    // The model tree is printed after every argument, whether or not the word is a known one.
    Print(GameObject.Find("Model").transform, "");
}

// Prints depth-first, indenting each level two spaces more, with each node's Euler angles.
void Print(Transform transform, string indent)
{
    Console.WriteLine(indent + transform.gameObject.name + " " + transform.eulerAngles);
    foreach (Transform child in transform)
    {
        Print(child, indent + "  ");
    }
}
