/*
 * Loads GameObject prefabs from Unity Resources folders. Cars and Locations each set a fixed
 * subfolder, and Load joins it with a name, for example "Cars/" + name.
 */
using UnityEngine;

namespace RALNEDEX {
	public abstract class OGResources {
		protected OGResources () {}

		/// <summary>
		/// An empty folder path loads from the Resources root.
		/// </summary>
		public static GameObject[] GetAll (string folder = "") {
			return Resources.LoadAll<GameObject> (folder);
		}

		public abstract class Cars {
			public const string FOLDER = "Cars";

			protected Cars () {}

			public static GameObject[] GetAll () {
				return Resources.LoadAll<GameObject> (FOLDER);
			}

			public static GameObject Load (string name) {
				return Resources.Load<GameObject> (FOLDER + "/" + name);
			}
		}

		public abstract class Locations {
			public const string FOLDER = "Locations";
			
			protected Locations () {}

			public static GameObject[] GetAll () {
				return Resources.LoadAll<GameObject> (FOLDER);
			}

			public static GameObject Load (string name) {
				return Resources.Load<GameObject> (FOLDER + "/" + name);
			}
		}
	}
}
