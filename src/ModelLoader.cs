/*
 * Fetches a glTF model by URL, caches it under the app's persistent data folder, and shows it as
 * the only child of a "Model" wrapper object. View buttons then rotate that model between a
 * default, top and side pose. DownloadFile builds the cache path from the URL's last segment. It
 * loads straight from disk when that file exists, and otherwise streams the response to that path
 * in a coroutine before loading. Each load first clears the wrapper's children and both view
 * flags. TopView and SideView share those flags, so each undoes the other's turn before toggling
 * its own. Start must run before any load, since it sets the cache folder and creates the wrapper.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System;
using Siccity.GLTFUtility;

public class ModelLoader : MonoBehaviour
{
    private GameObject wrapper;
    private string filePath;
    private GameObject model;

    bool topView = false;
    bool sideView = false;

    string truckUrl = "https://raw.githubusercontent.com/KhronosGroup/glTF-Sample-Models/master/2.0/CesiumMilkTruck/glTF-Embedded/CesiumMilkTruck.gltf";

    // Start is called before the first frame update
    void Start()
    {
        filePath = Application.persistentDataPath + "/Files/";
        wrapper = new GameObject("Model");
        
    }

    public void DownloadFile(string url)
    {
        string path = GetFilePath(url);

        if (File.Exists(path))
        {
            Debug.Log("Found file locally, loading...");
            LoadModel(path);
        }
        else StartCoroutine(GetFileRequest(url, (req) =>
        {
            if (req.isNetworkError || req.isHttpError)
            {
                Debug.Log($"{req.error} : {req.downloadHandler.text}");
            }
            else
            {
                LoadModel(path);
            }
        }));
    }

    private string GetFilePath(string url){
 
        String[] url_split = url.Split('/');
 
        // Only '/' is split on, so query strings stay in the name. Example: the truck URL gives
        // filePath + "CesiumMilkTruck.gltf".
        string url_name = url_split[url_split.Length-1];
        return filePath + url_name;      //file with .gltf at the end
    }

    public void LoadModel(string path)
    {
        // Destroy is deferred to the end of the frame, so the old model still exists briefly
        // beside the new one.
        ResetWrapper();
        model = Importer.LoadFromFile(path);
        model.transform.SetParent(wrapper.transform);
    }

    public void LoadModelLocal()
    {
        ResetWrapper();
        
        // This expects the truck file to be cached already, for example by an earlier
        // DownloadFile(truckUrl).
        string path = GetFilePath(truckUrl);
        model = Importer.LoadFromFile(path);
        model.transform.SetParent(wrapper.transform);

        //ResetWrapper cleared the view flags

        if (sideView){
            model.transform.Rotate(0f, 0f, -90f);
            sideView = false;
        }
    
        if (topView){
            model.transform.Rotate(0f, -270f, 0);
            topView = false;
        }
        
    }

    IEnumerator GetFileRequest(string url, Action<UnityWebRequest> callback)
    {
        using (UnityWebRequest req = UnityWebRequest.Get(url))
        {
            // The handler is set before SendWebRequest so the body lands at the cache path. The
            // using block disposes the request right after the callback returns, so the callback
            // must not keep it.
            req.downloadHandler = new DownloadHandlerFile(GetFilePath(url));
            yield return req.SendWebRequest();
            callback(req);
            
        }
        
    }

    private void ResetWrapper()
    {
        topView = sideView = false;
        if (wrapper != null)
        {
            foreach (Transform child in wrapper.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    public void TopView(){

        // fix side view before executing
        if(sideView){
            // Undoing the side turn first keeps the two rotations from stacking on the model.
            model.transform.Rotate(0f, 0f, -90f);
            sideView = false;
        }

        if (!topView){     
            // topView records that the 270 degree Y turn is applied; the else branch turns back by
            // the same amount, so calling TopView twice returns to the start pose.
            model.transform.Rotate(0f, 270f, 0);
            topView = true;
        }
        else{
            model.transform.Rotate(0f, -270f, 0);
            topView = false;
        }
        
    }

    /// <summary>
    /// This mirrors TopView with a 90 degree Z turn. Both need a model loaded first, because model
    /// is null until then.
    /// </summary>
    public void SideView(){

        //fix top view before executing 
        if(topView){
            model.transform.Rotate(0f, -270f, 0);
            topView = false;
        }

        if (!sideView){     
            model.transform.Rotate(0f, 0f, 90f);
            sideView = true;
        }
        else{
            model.transform.Rotate(0f, 0f, -90f);
            sideView = false;
        }
    }
}
