/*
 * Spawns random bubble prefabs under a given parent and removes them by position, keeping at most
 * 20 live bubbles in foam_list. A spawn is skipped when any listed bubble lies within 0.2 of the
 * spot. Each successful spawn recomputes a per-bubble share of the cleanliness gap from
 * PlayerStateManager, and each removal adds the most recent share back to cleanliness.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FoamFactory : MonoBehaviour {

    public GameObject[] foam;
    List<GameObject> foam_list = new List<GameObject>();

    PlayerStateManager playerstatemanager;
    float start_scal = 1.0f;

    float add_cleanstate_value;

	// Use this for initialization
	void Start () {
        playerstatemanager = FindObjectOfType<PlayerStateManager>();
        // New bubbles tween from zero to this uniform scale, taken from the first prefab's x
        // scale.
        start_scal = foam[0].transform.localScale.x; 
    }

    public void ProductFoam(Transform _trans, Vector3 _pos) //泡泡數量為20，超过20则不在产生
    {
        if (foam_list.Count >= 20) { return; }

        bool can_add_foam = true;

        foreach (GameObject _foam in foam_list)
        {
            // Spawning rejects distances strictly below 0.2, while removal accepts distances up to
            // and including 0.2.
            if(Vector3.Distance(_foam.transform.position , _pos)<0.2f)
            {
                can_add_foam = false;
                break;
            }
        }

        if (can_add_foam)
        {
            var new_foam = Instantiate(foam[Random.Range(0, foam.Length)]);
            new_foam.transform.localScale = new Vector3(0, 0, 0);
            new_foam.transform.DOScale(start_scal , 0.3f);
            new_foam.SetActive(true);
            new_foam.transform.position = _pos;
            new_foam.transform.parent = _trans;
            foam_list.Add(new_foam);
            if (playerstatemanager)
            {
                // Example: cleanliness 60 with 4 listed bubbles gives (100 - 60) / 4 = 10 per
                // removal; the value is overwritten on every spawn.
                add_cleanstate_value = (100 - playerstatemanager.PlayerValueClean) / foam_list.Count;
            }
        }
    }
    /// <summary>
    /// Removes only the first bubble within 0.2 of _pos, and adds the per-bubble share to cleanliness.
    /// </summary>
    public void DestoryFoam(Vector3 _pos) {
        foreach(GameObject _foam in foam_list)
        {
            if(Vector3.Distance(_pos, _foam.transform.position)<=0.2f)
            {
                // Removing from the list inside foreach is only tolerated because of the break
                // below; continuing the loop would throw InvalidOperationException.
                foam_list.Remove(_foam);
                Destroy(_foam);
                if (playerstatemanager != null)
                {
                    playerstatemanager.ChangeValueClean(add_cleanstate_value, true);
                }

                break;
            }
        }
    }
}
