/*
 * Keeps an owner object hidden until a player touches the freezer. Start moves the freezer out to
 * the owner's parent, puts the owner under it, deactivates the owner and freezes the SparklePlayer
 * found under the owner. Entering the trigger undoes this and attaches the freezer to that
 * player's transform. Leaving the trigger hides and freezes the owner again.
 */
#region Using

using UnityEngine;

#endregion


public class Freezer : MonoBehaviour
{
	#region Fields

	private Transform _holder;

	private Transform _owner;

	private Transform _head;

	private SphereCollider _sphere;
    private SparklePlayer _player;

	#endregion

	#region Methods

	/// <summary>
	/// The freezer starts as a child of the owner. It is moved out before the owner is deactivated,
	/// because deactivating the owner while the freezer is still its child would deactivate the
	/// freezer too.
	/// </summary>
	private void Start()
	{
		this._owner = transform.parent;
        this._player = _owner.GetComponentInChildren<SparklePlayer>();
        _player.isFreeze = true;
		this._holder = transform.parent.parent;
		transform.SetParent(this._holder);
		this._owner.SetParent(transform);
		this._owner.gameObject.SetActive(false);
        this._head = _player.transform;
		gameObject.name = "Freezer (" + _owner.gameObject.name + ")";
	}

	private void OnTriggerEnter(Collider other)
	{
		SparklePlayer player = other.GetComponent<SparklePlayer>();

		// Any SparklePlayer entering triggers this, but the freeze flag changed is the one on the
		// player found in Start.
		if (player)
		{
            _player.isFreeze = false;
			this._owner.SetParent(this._holder);
			transform.SetParent(this._head);
			transform.position = this._head.position;
			this._owner.gameObject.SetActive(true);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		// If the owner has been destroyed, the freezer deactivates itself instead.
		if (!this._owner)
		{
			this.gameObject.SetActive(false);
			return;
		}

		SparklePlayer player = other.GetComponent<SparklePlayer>();

		if (player)
		{
            _player.isFreeze = true;
			transform.SetParent(this._holder);
			this._owner.SetParent(transform);
			this._owner.gameObject.SetActive(false);
		}
	}

	#endregion
}
