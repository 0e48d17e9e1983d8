/*
 * Pooled mine that records its grid slot and damage on spawn. When recycled it hides itself and
 * waits 1.5 s with particles, or waits no time at all. It then raises OnMineRecycled with its row
 * and column so the owner can free that slot.
 */
using UnityEngine;
using System.Collections;

public class MineItemScript : MonoBehaviour {

	public static event System.Action<int,int> OnMineRecycled;

	public ParticleEmitter particles;

	private int row;
	private int col;
	private float damage;
	private float recycleWait;

	public void onSpawn(int pRow, int pCol, float pDamage, Vector3 pos) {
		transform.position = pos;
		row = pRow;
		col = pCol;
		damage = pDamage;
		gameObject.name = "Mine";
		renderer.enabled = true;
		collider.enabled = true;
	}

	public void onRecycle() {
		renderer.enabled = false;
		collider.enabled = false;
		particles.emit = true;
		recycleWait = 1.5f;
		StartCoroutine("disableItem");
	}

	public void onSimpleRecycle() {
		recycleWait = 0;
		StartCoroutine("disableItem");
	}

	IEnumerator disableItem() {
		yield return new WaitForSeconds(recycleWait);
		// The event is raised before Recycle, so listeners get this mine's slot while it is still
		// set.
		if(OnMineRecycled!=null) {
			OnMineRecycled(row,col);
		}
		particles.emit = false;
		this.Recycle();
	}

	public float Damage {
		get { return damage; }
		set{  damage = value;}
	}
}
