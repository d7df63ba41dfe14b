/*
 * Asset that stores a serialized array of strings.
 */
using UnityEngine;

public class StringHolder : ScriptableObject {
	public string[] content;
}
