/*
 * Registers prefabs in a static dictionary and serves lookups from it, loading from Resources on a
 * miss. The first PrefabHolder to wake is kept across scene loads. It adds each assigned prefab
 * under a key of folder-like prefix plus prefab name, so a red prefab named X is stored as "red/X"
 * and tails use the bare name. Any later holder destroys itself.
 */
#region Using

using System.Collections.Generic;
using UnityEngine;

#endregion


public class PrefabHolder : MonoBehaviour
{
	#region Fields

	private static PrefabHolder _holder;

	public GameObject[] tails;

	public GameObject[] red;

	public GameObject[] blue;

	public GameObject[] green;

	public GameObject[] newBorn;

    public GameObject[] Ally;

    public GameObject[] bigEnemy;

    public GameObject[] Leviathan;

	public GameObject[] Meduse;

    public GameObject[] microorganism;

    public GameObject[] Psyhonect;

    public GameObject[] Squid;

	/// <summary>
	/// Static, so entries outlive scene loads and every GetPrefab caller shares them.
	/// </summary>
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	#endregion

	#region Methods

	/// <summary>
	/// Looks up by name alone; path is used only on a miss. Resources.Load(path + name) is then
	/// tried and the result stored under name, even if it is null. A stored null still fails the
	/// check, so a missing prefab is loaded again on every call.
	/// </summary>
	public static GameObject GetPrefab(string name, string path)
	{
		GameObject value = null;

		prefabs.TryGetValue(name, out value);

		if (!value)
		{
			Debug.Log("Add " + name);
			value = Resources.Load(path + name) as GameObject;
			prefabs[name] = value;
		}

		return value;
	}

	private void Awake()
	{
		if (_holder)
		{
			Destroy(this.gameObject);
			return;
		}

		_holder = this;
		// Passing the component keeps its whole GameObject across scene loads.
		DontDestroyOnLoad(this);

		// Dictionary.Add throws on a duplicate key. Two same-named prefabs in one array, or a
		// clash with a key added earlier, stop registration at that point.
		for (int i = 0; i < this.tails.Length; i++)
		{
			prefabs.Add(tails[i].name, this.tails[i]);
		}

		for (int i = 0; i < this.red.Length; i++)
		{
			prefabs.Add("red/" + this.red[i].name, this.red[i]);
		}

		for (int i = 0; i < this.blue.Length; i++)
		{
			prefabs.Add("blue/" + this.blue[i].name, this.blue[i]);
		}
		
		for (int i = 0; i < this.green.Length; i++)
		{
			prefabs.Add("green/" + this.green[i].name, this.green[i]);
		}

		for (int i = 0; i < this.newBorn.Length; i++)
		{
			prefabs.Add("newBorn/" + this.newBorn[i].name, this.newBorn[i]);
		}

        for (int i = 0; i < this.Ally.Length; i++)
        {
            prefabs.Add("species/Ally/" + this.Ally[i].name, this.Ally[i]);
        }

        for (int i = 0; i < this.bigEnemy.Length; i++)
        {
            prefabs.Add("species/bigEnemy/" + this.bigEnemy[i].name, this.bigEnemy[i]);
        }

        for (int i = 0; i < this.Leviathan.Length; i++)
        {
            prefabs.Add("species/Leviathan/" + this.Leviathan[i].name, this.Leviathan[i]);
        }

        for (int i = 0; i < this.Meduse.Length; i++)
        {
            prefabs.Add("species/Meduse/" + this.Meduse[i].name, this.Meduse[i]);
        }

        for (int i = 0; i < this.microorganism.Length; i++)
        {
            prefabs.Add("species/microorganism/" + this.microorganism[i].name, this.microorganism[i]);
        }

        for (int i = 0; i < this.Psyhonect.Length; i++)
        {
            prefabs.Add("species/Psyhonect/" + this.Psyhonect[i].name, this.Psyhonect[i]);
        }

        for (int i = 0; i < this.Squid.Length; i++)
        {
            prefabs.Add("species/Squid/" + this.Squid[i].name, this.Squid[i]);
        }
	}

	#endregion
}
