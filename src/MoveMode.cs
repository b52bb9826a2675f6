/*
 * Component that holds a row and column pair on a game object, set from outside.
 */
using UnityEngine;

public class MoveMode : MonoBehaviour {

	public int boxRow;
	public int boxCol;
}
