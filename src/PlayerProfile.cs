/*
 * Serializable player record holding an integer id, a Guid and a name.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProfile {
	public PlayerProfile() {}
    public int id { get; set; }
	public System.Guid guid { get; set; }
	public string name { get; set; }
}
