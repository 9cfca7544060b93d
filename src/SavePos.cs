/*
 * Exposes a public SavePosition method whose body is empty, so calling it has no effect.
 */
using UnityEngine;


public class SavePos : MonoBehaviour {

	public void SavePosition(){

	}
}
