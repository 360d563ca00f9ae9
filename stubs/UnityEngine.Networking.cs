// Stand-in for Unity's web request: a real GET, a good answer saved to a file.
namespace UnityEngine.Networking;

public class DownloadHandlerFile
{
    public string path;
    public string text;

    public DownloadHandlerFile(string path)
    {
        this.path = path;
    }
}

public class UnityWebRequest : IDisposable
{
    public string url;
    public DownloadHandlerFile downloadHandler;
    public bool isNetworkError;
    public bool isHttpError;
    public string error;

    public static UnityWebRequest Get(string url)
    {
        return new UnityWebRequest { url = url };
    }

    /// <summary>
    /// Blocks until the response arrives and returns the request itself, whereas Unity's version
    /// starts asynchronously and returns an async operation.
    /// </summary>
    public UnityWebRequest SendWebRequest()
    {
        try
        {
            HttpResponseMessage response = new HttpClient().GetAsync(url).Result;
            isHttpError = !response.IsSuccessStatusCode;
            if (isHttpError)
            {
                error = response.ReasonPhrase;
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
                return this;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(downloadHandler.path));
            File.WriteAllBytes(downloadHandler.path, response.Content.ReadAsByteArrayAsync().Result);
        }
        catch (Exception e)
        {
            isNetworkError = true;
            error = e.GetBaseException().Message;
        }
        return this;
    }

    public void Dispose()
    {
    }
}
