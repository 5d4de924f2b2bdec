/// <summary>
/// Contracts for pages, async operations, downloading, game modules with their manager, and
/// resource loading. Async work reports through `AsyncOpCallback` with an `IAsyncOpContent` holding
/// the request, step, progress and error.
/// </summary>
public interface BasePage
{
  void Init();
  void Reflash();
}

public interface IAsyncOpContent
{
  IAsyncOpRequest Request { get; }
  AsyncOpStep Step { get; }
  float Progress { get; }
  string Error { get; }
}

public interface IAsyncOpRequest
{
  string Name { get; }
}

internal interface IDownloader
{
  void BeginDownload(string url, string saveDirectory, AsyncOpCallback callback, string MD5, string extenion);
}

public interface IGameModule
{
  string Name { get; }
  bool Initialize(IGameModuleManager owner);
  void Release();
  void Update(float deltaTime);
}

public interface IGameModuleManager
{
  bool AddModule(IGameModule module);
  void RemoveModule(string name);
  void RemoveAll();
  IGameModule FindModule(string name);
  bool HasModule(string name);
  IGameModule GetModuleByIndex(int index);
  int ModuleCount { get; }
}

public interface IResourceLoader
{
  int GCPeriod { get; }
  void Initialize(int gcPeriod);
  void Release();
  void LoadPrefab(string resourceName, AsyncOpCallback callback, System.Type expectType);
  void LoadScene(string sceneName, AsyncOpCallback callback);
  void UnloadPrefab(string resourceName);
}
