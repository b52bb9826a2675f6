/*
 * Forwards Interact calls to the assigned default reaction collection.
 */
using UnityEngine;

public class Interactable : MonoBehaviour {

	public Transform interactionLocation;
	public ReactionCollection defaultReactionCollection;

	public void Interact()
	{
		defaultReactionCollection.React();
	}
}
