/*
 * Plain data holder for a sound's name, description and path, filled by its constructor.
 */
using UnityEngine;

namespace Zenratia{
	public class XMLSound{
		public string name;
		public string description;
		public string path;
		public XMLSound(string name, string description, string path){
			this.name = name;
			this.description = description;
			this.path = path;
		}
		
	}
}
