// Plain stand-in for Unity's AsyncOperation, AssetBundle and AssetBundleRequest: work done at once.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool m_AllowSceneActivation = true;
        // A scene load holds at progress 0.9 until allowSceneActivation is set, as in Unity.
        internal bool m_WaitsForActivation;

        public bool isDone { get { return !m_WaitsForActivation || m_AllowSceneActivation; } }

        public float progress { get { return isDone ? 1f : 0.9f; } }

        public bool allowSceneActivation
        {
            get { return m_AllowSceneActivation; }
            set { m_AllowSceneActivation = value; }
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get { return null; } }
    }

    // No AssetBundles are built here: a bundle that WWW.assetBundle reads holds no assets.
    public class AssetBundle : Object
    {
        internal AssetBundle()
        {
        }

        public Object mainAsset { get { return null; } }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public static partial class Application
    {
        // No scene is built into this stand-in: the load changes nothing and is done once activation is allowed.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_WaitsForActivation = true;
            return op;
        }
    }
}
