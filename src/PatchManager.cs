/*
 * Keeps one persistent instance that downloads asset bundles through Unity's versioned cache,
 * keeps them by name, and reports completion through one callback per name. DownLoadData registers
 * the callback, sets Prograss and IsDownLoad, and starts DownLoadAsset. DownLoadAsset waits for
 * the cache, downloads, adds or replaces the bundle, then removes and invokes the callback.
 * ReloadAsset, UnloadAsset and RemoveAsset work on the same two dictionaries. Prograss and
 * IsDownLoad are single values shared by all downloads in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PatchManager : MonoBehaviour
{
    private static PatchManager _Instance;
    /// <summary>
    /// Name to PatchData holding the loaded bundle and the url and version needed to fetch it
    /// again.
    /// </summary>
    private Dictionary<string , PatchData> _PatchDataList = new Dictionary<string , PatchData>();
    /// <summary>
    /// Pending completion callback per name. Add throws when the same name is already pending, so
    /// each name allows only one outstanding request.
    /// </summary>
    private Dictionary<string, Action<string>> _DownLoadComplateList = new Dictionary<string, Action<string>>();

    /// <summary>
    /// Download progress as a percentage from 0 to 100.
    /// </summary>
    public int Prograss;
    public bool IsDownLoad;

    void Awake()
    {
        if ( _Instance != null )
        {
            // 기존에 이미 있을경우 자신을 날린다.
            Destroy( this.gameObject );
            return;
        }

        _Instance = this;
        _DownLoadComplateList.Clear();
        DontDestroyOnLoad( this.gameObject );
    }

    /// <summary>
    /// Falls back to a scene object named "PatchManager" when no instance has registered itself
    /// yet.
    /// </summary>
    public static PatchManager GetInstance()
    {
        if ( _Instance == null )
        {
            GameObject obj = GameObject.Find( "PatchManager" );
            if ( obj != null )
            {
                _Instance = obj.GetComponent<PatchManager>();
            }
        }
        return _Instance;
    }

    /// <summary>
    /// Clears pending callbacks only; bundles that are already loaded stay in _PatchDataList.
    /// </summary>
    public void Init()
    {
        if ( _DownLoadComplateList != null )
        {
            _DownLoadComplateList.Clear();
        }
        else
        {
            _DownLoadComplateList = new Dictionary<string, Action<string>>();
        }
    }

    public AssetBundle GetAssetData( string name )
    {
        GameCtrl.DebugPrint( "GetAssetData : " + name + " : " + _PatchDataList.ContainsKey( name ) );
        if ( _PatchDataList.ContainsKey( name ) )
        {
            GameCtrl.DebugPrint( "Bundle : " + name + " : "  + _PatchDataList[name].Bundle );
            return _PatchDataList[name].Bundle;
        }

        return null;
    }

    public void DownLoadData( string url , string name , int version , bool isAdd = true , Action<string> complate = null )
    {
        GameCtrl.DebugPrint( "DownLoadData : " + name );
        _DownLoadComplateList.Add( name , complate );
        IsDownLoad = true;

        if ( Caching.IsVersionCached( url , version ) )
        {
            // Set to 100 up front for a cached version, because DownLoadAsset does not update
            // progress in that case.
            Prograss = 100;
        }
        else
        {
            Prograss = 0;
        }

        if ( _PatchDataList.ContainsKey( name ) )
        {
            // An existing name gets its bundle replaced rather than added, since Dictionary.Add
            // would throw.
            isAdd = false;
        }

        StartCoroutine( DownLoadAsset( url , name , version , isAdd ) );
    }

    IEnumerator DownLoadAsset( string url , string name , int version , bool isAdd = true )
    {
        // The cache must be ready before it can be queried or used.
        while ( !Caching.ready )
        {
            yield return null;
        }

        // Loads from the cache when this url and version are stored there; a different version
        // number downloads again.
        WWW asset = WWW.LoadFromCacheOrDownload( url , version );		

        // Checked once before the loop and used to decide whether progress is reported.
        bool IsDownloaded = Caching.IsVersionCached( url , version );

        while ( !asset.isDone )
        {
            if ( !IsDownloaded )
            {
                // Converts the 0 to 1 progress value to a whole percentage, so 0.456 becomes 45.
                Prograss = ( int )( asset.progress * 100 );
            }

            yield return null;
        }

        // On error no entry is added or changed, but the callback below still receives the error
        // text.
        if ( asset.error != null ) {
        }
        else if( isAdd )
        {
            PatchData patchData = new PatchData();
            patchData.Bundle = asset.assetBundle;
            patchData.Url = url;
            patchData.version = version;            
            _PatchDataList.Add( name , patchData );
        }
        else if ( _PatchDataList.ContainsKey( name ) )
        {
            _PatchDataList[name].Bundle = asset.assetBundle;
        }

        IsDownLoad = false;

        // The callback receives asset.error, which is null on success. A null callback is removed
        // without being called.
        if ( _DownLoadComplateList.Count > 0 )
        {
            Action<string> complate = _DownLoadComplateList[name];
            _DownLoadComplateList.Remove( name );
            if ( complate != null )
            {
                complate( asset.error );
            }
        }        
    }

    public void ReloadAsset( string name , Action<string> complate = null )
    {
        GameCtrl.DebugPrint( "ReloadAsset : " + name );
        // Unloads the current bundle while keeping objects already loaded from it. This clears
        // Bundle, so an existing entry is then downloaded again from its stored url and version.
        UnloadAsset( name , false );
        _DownLoadComplateList.Add( name , complate );

        if ( _PatchDataList.ContainsKey( name ) )
        {
            if ( _PatchDataList[name].Bundle != null )
            {
                Action<string> funcComplate = _DownLoadComplateList[name];
                _DownLoadComplateList.Remove( name );
                if ( complate != null )
                {
                    complate( string.Empty );
                }
            }
            else
            {
                StartCoroutine( DownLoadAsset( _PatchDataList[name].Url , name , _PatchDataList[name].version , false ) );
            }
        }
        else
        {
            // With no entry for the name, the callback is removed and called at once with an error
            // message.
            _DownLoadComplateList.Remove( name );
            if ( complate != null )
            {
                complate( "No patch data : " + name );
            }
        }
    }

    /// <summary>
    /// Unload(false) frees only the bundle; true also destroys objects loaded from it. The entry
    /// remains with a null bundle so ReloadAsset can fetch it again.
    /// </summary>
    public void UnloadAsset( string name , bool IsAllObject = false )
    {
        GameCtrl.DebugPrint( "UnloadAsset : " + name );
        if ( _PatchDataList.ContainsKey( name ) )
        {
            if ( _PatchDataList[name].Bundle != null )
            {
                _PatchDataList[name].Bundle.Unload( IsAllObject );
            }
            _PatchDataList[name].Bundle = null;
        }
    }

    /// <summary>
    /// With the entry gone, a later ReloadAsset for this name reports no patch data.
    /// </summary>
    public void RemoveAsset( string name , bool IsAllObject )
    {
        GameCtrl.DebugPrint( "RemoveAsset : " + name );
        if ( _PatchDataList.ContainsKey( name ) )
        {
            UnloadAsset( name , IsAllObject );
            _PatchDataList.Remove( name );
        }
    }
}
