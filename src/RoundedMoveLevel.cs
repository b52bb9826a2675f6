/*
 * Turns this object toward a target rotation built up by RotateMove. While it is still turning,
 * each frame removes bubbles of the shared move grid that leave the bounds or collide with others,
 * and then clears bubbles left unlinked. Start must run before Update, which relies on the manager
 * and pool it looks up. Reset returns both the target and the current rotation to identity.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using PathologicalGames;

public class RoundedMoveLevel : MonoBehaviour {

    private Vector3 ballPos;
    private float angle;
    private Quaternion newRot;

	private LBRect _boundRect;
	private BubbleGrid _grid;
	private MoveBubbleGrid boxGrid;

	private BubbleManager bubble_manager;
	private GameObject controller;
	private CreateMesh createMesh;
	private MoveRotateControl moveControl;
	private SpawnPool ballPool;
	void Start () {
		controller = GameObject.Find("Controller");
		bubble_manager = controller.GetComponent<BubbleManager> ();
		newRot = Quaternion.identity;
		createMesh = this.gameObject.GetComponent<CreateMesh> ();
		moveControl = this.gameObject.GetComponent<MoveRotateControl> ();
		ballPool = PoolManager.Pools ["poolBall"];
	}
    
    public void RotateMove(Vector3 _dir, Vector3 _ballPos,LBRect temp_boundRect,MoveBubbleGrid temp_grid)
    {
		_boundRect = temp_boundRect;
		boxGrid = temp_grid;

        // Half the angle between the ball-to-target vector and the centre-to-ball vector; for
        // example 60 degrees gives 30, and a ball right of centre makes it -30.
        angle = Vector2.Angle(_dir - _ballPos, _ballPos - this.transform.position) / 2;
        if (this.transform.position.x < _ballPos.x)
        { angle = angle * -1; }

        // Rotations accumulate: two calls of 30 degrees give a 60 degree target about
        // Vector3.back.
        newRot = newRot * Quaternion.AngleAxis(angle, Vector3.back);
    }

	void Update () {
		// Acts only when costCoin is true, move mode is alive and the add type is 1.
		if (bubble_manager.costCoin != false && CommonDataBubble.moveModeAlive && CommonDataBubble.current_game_addType == 1) {

			if (this.transform.rotation != newRot) {
				// Lerp by deltaTime*2 moves part of the way each frame, so the grid is checked on
				// every frame of the turn.
				this.transform.rotation = Quaternion.Lerp (this.transform.rotation, newRot, Time.deltaTime * 2f);

				// The grid stays null until the first RotateMove call supplies it.
				if (boxGrid != null) {
					for (int r = 0; r < G.moverows; r++) {
						for (int c = 0; c < G.movecols; c++) {
							
							Bubble current_bubble = boxGrid.Get (r, c);
							if (current_bubble != null && (CommonDataBubble.current_game_addType == 1)) {

								// A bubble is out when its x passes the left or right bound inset
								// by one radius, or its y drops below -top.
								if (current_bubble.transform.position.x > _boundRect.right - G.radius ||
									current_bubble.transform.position.x < _boundRect.left + G.radius ||
									current_bubble.transform.position.y < -_boundRect.top) {

									boxGrid.Remove (new Index (r, c));
									bubble_manager.createEffect (G.effect_boom2, current_bubble.transform.position);
									// Pool-tagged bubbles return to the pool, and any other bubble
									// is destroyed.
									if (current_bubble.gameObject.tag == "poolBall") {
										ballPool.Despawn (current_bubble.transform, ballPool.transform);
									} else {
										Destroy (current_bubble.gameObject);
									}

									if (CommonDataBubble.current_game_addType == 1) {
										// Removing a bubble can leave others unconnected, so those
										// are found and removed as unlinked.
										List<Index> unlinked = moveControl.GetUnlinkedRotate ();
										moveControl.RemoveBubbles (unlinked, MoveRotateControl.RemoveType.UnlinkRemoval);
									} else {
										List<Index> unlinked = createMesh.GetUnlinkedRotate ();
										createMesh.RemoveBubbles (unlinked, CreateMesh.RemoveType.UnlinkRemoval);
									}
									// Skips the collision test for the bubble just removed.
									continue;
								}
							}
							// Color15 bubbles are never removed by collision; the 0.95 factor is
							// passed to the overlap test.
							if (current_bubble && (current_bubble.type != Bubble.Type.Color15)) {
								bool isCollid = false;
								if (CommonDataBubble.current_game_addType == 1) {
									isCollid = moveControl.IsCollidingOthers (current_bubble.transform.position, 0.95f);
								} else {
									isCollid = createMesh.IsCollidingOthers (current_bubble.transform.position, 0.95f);
								}
								if (isCollid) {
									bubble_manager.createEffect (G.effect_boom2, current_bubble.transform.position);
									boxGrid.Remove (new Index (r, c));
									if (current_bubble.gameObject.tag == "poolBall") {
										ballPool.Despawn (current_bubble.transform, ballPool.transform);
									} else {
										Destroy (current_bubble.gameObject);
									}

									if (CommonDataBubble.current_game_addType == 1) {
										List<Index> unlinked = moveControl.GetUnlinkedRotate ();
										moveControl.RemoveBubbles (unlinked, MoveRotateControl.RemoveType.UnlinkRemoval);
									} else {
										List<Index> unlinked = createMesh.GetUnlinkedRotate ();
										createMesh.RemoveBubbles (unlinked, CreateMesh.RemoveType.UnlinkRemoval);
									}
								}
							}
						}
					}
				}
			}
		}
    }

    /// <summary>
    /// Clears the accumulated target too, so the next RotateMove starts again from identity.
    /// </summary>
    public void Reset()
    {
        newRot = Quaternion.identity;
        this.transform.rotation = Quaternion.identity;
        angle = 0;
    }
}
