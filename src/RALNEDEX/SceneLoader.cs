/*
 * Sends scene changes through a preloader scene when asked. LoadScene saves the target index in a
 * shared static Storage and then opens the PRELOADER scene. A SceneLoader in that scene sees the
 * flag in Start and loads the target scene asynchronously. Without a preloader, the scene is
 * loaded directly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RALNEDEX { 
	public class SceneLoader : MonoBehaviour {
		/// <summary>
		/// A plain static singleton, so its values last while the scene changes.
		/// </summary>
		protected class Storage {
			private static Storage instance;

			public int sceneIndex;
			public bool loadScene;
			
			private Storage () {
				loadScene = false;
				sceneIndex = 0;
			}
			
			public static Storage Instance {
				get {
					if (instance == null) {
						instance = new Storage();
					}
					return instance;
				}
			}
			
			/// <summary>
			/// Swaps in a new shared instance and leaves any reference already held pointing at the
			/// old one.
			/// </summary>
			public void clear () {
				instance = new Storage();
			}
		}
		
		private Storage storage;
		
		public static void LoadScene (OGScene scene, bool usePreloader = true, bool async = true) {
			LoadScene((int)scene, usePreloader, async);
		}
		
		public static void LoadScene (int buildSceneIndex, bool usePreloader = true, bool async = true) {
			if (!usePreloader) {
				if (async) {
					SceneManager.LoadSceneAsync(buildSceneIndex);
				}
				else {
					SceneManager.LoadScene(buildSceneIndex);
				}
				return;
			}
			
			Storage storage = Storage.Instance;
			storage.sceneIndex = buildSceneIndex;
			storage.loadScene = true;
			// The preloader scene's SceneLoader.Start reads the flag and index saved here.
			SceneManager.LoadSceneAsync((int)OGScene.PRELOADER);
		}
		
		
		void Start () {
			storage = Storage.Instance;
			
			if (storage.loadScene) {
				StartCoroutine(LoadScene());
			}			
		}
		
		
		/* Update() is called every frame, if the MonoBehaviour is enabled. */
		void Update () {
		
		}
		
		IEnumerator LoadScene () {
			// The field still points at the old Storage, so sceneIndex can still be read. The new
			// instance has loadScene false, so later preloader visits do not load again.
			storage.clear();
			
			AsyncOperation async = SceneManager.LoadSceneAsync(storage.sceneIndex);
			// Yields once per frame until the target scene has finished loading.
			while(!async.isDone) {
				yield return null;
			}
		}
	}
}
