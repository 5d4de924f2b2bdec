/*
 * Checks HunterUpdate's hot update against a local HTTP server, then the ResourceLoader, the
 * AssetBundleLoader and the object pools. Server writes files under a temp root, builds the remote
 * list XML and records each request path. Update starts BeginUpdate, runs three frames and
 * collects one "step progress [error]" line per callback. The tests compare those lines, the files
 * in the persistent data path, the keys of the local list read by PackageConfig and the paths the
 * server was asked for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class HotUpdateTests
{
    /// <summary>
    /// Serves a temp folder over http on 127.0.0.1 (a port below 32768: HunterUpdate takes a short)
    /// and notes each path asked for; a missing file is a 404.
    /// </summary>
    class Server : IDisposable
    {
        /// <summary>
        /// A fresh folder per server, so files from one test never serve another.
        /// </summary>
        public string Root = Path.Combine(Path.GetTempPath(), "hot-srv-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled from the listener thread, hence the lock in Serve.
        /// </summary>
        public List<string> Asked = new List<string>();
        public short Port;
        HttpListener listener;
        Thread thread;

        public Server()
        {
            System.Random random = new System.Random();
            // Tries random ports from 20000 to 31999 until one can be bound. A port in use makes
            // Start throw HttpListenerException, and that listener is closed before the next try.
            // Every port in this range fits in a short.
            while (listener == null)
            {
                Port = (short)random.Next(20000, 32000);
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                try
                {
                    l.Start();
                    listener = l;
                }
                catch (HttpListenerException)
                {
                    l.Close();
                }
            }
            thread = new Thread(Serve);
            // A background thread does not keep the test process alive.
            thread.IsBackground = true;
            thread.Start();
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    // Blocks until the next request; once Dispose closes the listener it throws,
                    // which ends the loop through the catch below.
                    HttpListenerContext c = listener.GetContext();
                    lock (Asked) Asked.Add(c.Request.Url.AbsolutePath);
                    // The leading slash is trimmed because Path.Combine would otherwise treat the
                    // URL path as rooted and drop Root.
                    string file = Path.Combine(Root, c.Request.Url.AbsolutePath.TrimStart('/'));
                    if (File.Exists(file))
                    {
                        byte[] bytes = File.ReadAllBytes(file);
                        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    else c.Response.StatusCode = 404;
                    c.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }

        public void Put(string path, string text)
        {
            string file = Path.Combine(Root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        // The remote list: one "name version" per item, the file at bundles/<name>.ab.
        public void List(params string[] items)
        {
            // List("ui 1.0.1") writes <root><bundle name="ui" version="1.0.1" uri="bundles/ui.ab"
            // md5="" length="10"/></root> to up/bundleRemoteConfig.xml. Each item needs a space
            // between name and version, or p[1] throws.
            string xml = "<root>";
            foreach (string item in items)
            {
                string[] p = item.Split(' ');
                xml += "<bundle name=\"" + p[0] + "\" version=\"" + p[1] + "\" uri=\"bundles/" + p[0] + ".ab\" md5=\"\" length=\"10\"/>";
            }
            Put("up/bundleRemoteConfig.xml", xml + "</root>");
        }

        public HunterUpdate Updater()
        {
            // Points at this server; as the Asked checks show, its requests go to
            // /up/bundleRemoteConfig.xml and /up/bundles/<name>.ab.
            return new HunterUpdate("http", "127.0.0.1", Port, "bundleRemoteConfig.xml", "up");
        }

        public void Dispose()
        {
            // Closing first makes GetContext throw, so the thread can end within the two-second
            // join; then the folder is deleted.
            listener.Close();
            thread.Join(2000);
            Directory.Delete(Root, true);
        }
    }

    static List<string> Update(HunterUpdate update)
    {
        List<string> steps = new List<string>();
        update.BeginUpdate(delegate(IAsyncOpContent c)
        {
            UpdateContent u = (UpdateContent)c;
            steps.Add(u.updateStep + " " + u.Progress + (u.Error != null ? " " + u.Error : ""));
        });
        // The update gets three frames; any callback after that is not collected.
        Host.Frames(3);
        return steps;
    }

    static string Data(string file)
    {
        // Installed files and their .cache files are looked for under the persistent data path.
        return Path.Combine(Application.persistentDataPath, file);
    }

    [Fact]
    public void Update_from_an_empty_device_installs_every_listed_file_then_only_a_changed_one()
    {
        Boot.Start();
        using (Server srv = new Server())
        {
            srv.List("ui 1.0.1", "video 1.0.1");
            srv.Put("up/bundles/ui.ab", "ui one");
            srv.Put("up/bundles/video.ab", "video one");
            HunterUpdate update = srv.Updater();

            // A full run reports Check at 0, Download at 0.1, Install at 0.9 and Successful at 1.
            Assert.Equal(new[] { "Check 0", "Download 0.1", "Install 0.9", "Successful 1" }, Update(update));
            Assert.Equal("ui one", File.ReadAllText(Data("ui.ab")));
            Assert.Equal("video one", File.ReadAllText(Data("video.ab")));
            // Once the install is done, no .cache copy is left beside the file.
            Assert.False(File.Exists(Data("ui.ab.cache")));
            PackageConfig local = new PackageConfig();
            Assert.True(local.LoadLocalConfig());
            Assert.Equal(new[] { "ui", "video" }, local.LocalConfig.Keys);

            // The same updater again: only the item whose version changed is fetched.
            srv.List("ui 1.0.1", "video 1.0.2");
            srv.Put("up/bundles/video.ab", "video two");
            srv.Asked.Clear();
            // The fourth callback marks the end of the run.
            Assert.Equal("Successful 1", Update(update)[3]);
            Assert.Equal(new[] { "/up/bundleRemoteConfig.xml", "/up/bundles/video.ab" }, srv.Asked);
            Assert.Equal("video two", File.ReadAllText(Data("video.ab")));
            Assert.True(local.LoadLocalConfig());
            Assert.Equal("1.0.2", local.LocalConfig["video"].version.ToString());

            // Nothing changed: nothing to fetch, and the update still ends.
            srv.Asked.Clear();
            Assert.Equal(new[] { "Check 0", "Download 0.1", "Install 0.9", "Successful 1" }, Update(update));
            Assert.Equal(new[] { "/up/bundleRemoteConfig.xml" }, srv.Asked);
        }
    }

    [Fact]
    public void A_missing_remote_list_or_file_ends_in_failed_and_a_retry_takes_the_rest()
    {
        Boot.Start();
        using (Server srv = new Server())
        {
            // With no list on the server, the first callback is already the failure.
            Assert.Equal(new[] { "Failed 0 Download Configuration File Failed" }, Update(srv.Updater()));

            srv.List("ui 1.0.1", "video 1.0.1");
            srv.Put("up/bundles/ui.ab", "ui one");
            string url = "http://127.0.0.1:" + srv.Port + "/up/bundles/video.ab";
            // ui.ab is served but video.ab is not: the third callback names the missing file's
            // URL, with no space before Failed.
            Assert.Equal("Failed 0 Download File " + url + "Failed", Update(srv.Updater())[2]);
            Assert.False(File.Exists(Data("video.ab.cache")));
            // The local list is still the one shipped in Resources.
            PackageConfig local = new PackageConfig();
            Assert.True(local.LoadLocalConfig());
            // The only key is exe, so neither file was recorded by the failed run.
            Assert.Equal(new[] { "exe" }, local.LocalConfig.Keys);

            // A new try fetches only what the cache list lacks.
            srv.Put("up/bundles/video.ab", "video one");
            srv.Asked.Clear();
            // Here the end comes as the fifth callback. Only video.ab is fetched, and the ui.ab
            // from the failed run is kept.
            Assert.Equal("Successful 1", Update(srv.Updater())[4]);
            Assert.Equal(new[] { "/up/bundleRemoteConfig.xml", "/up/bundles/video.ab" }, srv.Asked);
            Assert.Equal("ui one", File.ReadAllText(Data("ui.ab")));
        }
    }

    [Fact]
    public void Resource_loader_loads_a_view_and_reports_a_scene_load()
    {
        Boot.Start();
        ResourceLoader loader = new ResourceLoader();
        loader.Initialize(60);
        List<LoadContent> views = new List<LoadContent>();
        loader.LoadPrefab("UI/UIRoot", delegate(IAsyncOpContent c) { views.Add((LoadContent)c); }, typeof(GameObject));
        loader.LoadPrefab("UI/None", delegate(IAsyncOpContent c) { views.Add((LoadContent)c); }, typeof(GameObject));
        List<string> scene = new List<string>();
        loader.LoadScene("Main", delegate(IAsyncOpContent c) { scene.Add(c.Step + " " + c.Progress); });
        Host.Frames(3);

        // The view that exists loads as Done; the missing one fails with its path in the error.
        Assert.Equal(AsyncOpStep.Done, views[0].Step);
        Assert.Equal("UIRoot", views[0].ResourceObject.name);
        Assert.Equal(AsyncOpStep.Fail, views[1].Step);
        Assert.Equal("Load UI/None Failed", views[1].Error);
        // A scene load reports Processing and then Done, both at progress 1.
        Assert.Equal(new[] { "Processing 1", "Done 1" }, scene);
        // The loaded view is kept: asked for as another type, the kept one answers.
        loader.LoadPrefab("UI/UIRoot", delegate(IAsyncOpContent c) { views.Add((LoadContent)c); }, typeof(TextAsset));
        Assert.StartsWith("LoadPrefab UI/UIRoot Failed", views[2].Error);

        // From bundles ("UnityFS" is the bundle signature; such a bundle holds no assets). Nothing in the
        // tree fills the name-to-bundle map yet, so the test does.
        string dir = Path.Combine(Path.GetTempPath(), "ab-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "ui.ab"), "UnityFS");
        File.WriteAllText(Path.Combine(dir, "main.ab"), "UnityFS");
        AssetBundleLoader bundles = new AssetBundleLoader();
        Dictionary<string, string> map = (Dictionary<string, string>)typeof(AssetBundleLoader)
            .GetField("asetBundleMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bundles);
        map["UI/UIRoot"] = "file://" + Path.Combine(dir, "ui.ab");
        map["Main"] = "file://" + Path.Combine(dir, "main.ab");
        List<string> steps = new List<string>();
        bundles.LoadPrefab("UI/UIRoot", delegate(IAsyncOpContent c) { steps.Add(c.Step + " " + c.Error); }, typeof(GameObject));
        scene.Clear();
        bundles.LoadScene("Main", delegate(IAsyncOpContent c) { scene.Add(c.Step + " " + c.Progress); });
        Host.Frames(3);
        bundles.LoadPrefab("UI/UIRoot", delegate(IAsyncOpContent c) { steps.Add(c.Step + " " + c.Error); }, typeof(GameObject));
        Host.Frames(3);
        // The folder is deleted only after the frames in which the bundles are read.
        Directory.Delete(dir, true);

        // The bundle lacks the view: each load fails, nothing is kept.
        Assert.Equal(new[] { "Fail Load UI/UIRoot Failed", "Fail Load UI/UIRoot Failed" }, steps);
        Assert.Equal(new[] { "Processing 1", "Done 1" }, scene);
    }

    [Fact]
    public void Pools_hand_out_take_back_and_grow()
    {
        Boot.Start();
        // Dropping the manager makes Instance build a new one with no pools left from earlier
        // tests.
        ResourceManager.Destroy();
        Transform parent = new GameObject("Planes").transform;
        parent.position = new Vector3(0, 2, 0);
        // Pools one instance of the view under parent; a path with no view returns false.
        Assert.True(ResourceManager.Instance.LoadPrefabSync("UI/Item/VideoPlay", 1, parent));
        Assert.False(ResourceManager.Instance.LoadPrefabSync("UI/None", 1, parent));
        GameObject a = ResourceManager.Instance.CreateInstance<GameObject>("UI/Item/VideoPlay");
        // A second instance beyond the pooled one is a new object, active, under parent at local
        // position zero.
        GameObject b = ResourceManager.Instance.CreateInstance<GameObject>("UI/Item/VideoPlay");
        Assert.NotSame(a, b);
        Assert.True(a.activeSelf && b.activeSelf);
        Assert.Same(parent, b.transform.parent);
        Assert.Equal(Vector3.zero, b.transform.localPosition);
        ResourceManager.Instance.ReleaseInstance("UI/Item/VideoPlay", a);
        Assert.False(a.activeSelf);
        // A released instance is deactivated, and the next CreateInstance hands it out again.
        Assert.Same(a, ResourceManager.Instance.CreateInstance<GameObject>("UI/Item/VideoPlay"));

        GameObjectPool planes = new GameObjectPool();
        // With an initial count of 0, Alloc still hands out a TorbenixVideoPlayerPlane.
        planes.Initialize(Resources.Load<GameObject>("UI/Item/VideoPlay"), parent, 0);
        Assert.NotNull(planes.Alloc<TorbenixVideoPlayerPlane>());

        // Starts with room for 2 and grows by doubling: the third create raises Capacity to 4, and
        // Count then reads 1, the 4 − 3 items not handed out.
        Pool<List<int>> lists = new Pool<List<int>>(null, 2, PoolIncreaseMode.Double);
        List<int> first = lists.create();
        lists.create();
        lists.create();
        Assert.Equal(4, lists.Capacity);
        Assert.Equal(1, lists.Count);
        // A released item comes back on the next create.
        lists.release(first);
        Assert.Same(first, lists.create());
    }
}
