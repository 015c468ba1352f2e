/*
 * Plays this object's audio and spawns two explosion prefabs at its pose the first time any
 * collider enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplosionTrigger : MonoBehaviour
{
	public GameObject explodePrefab;
	public GameObject explodePrefab2;
	private bool exploded;
	
	public virtual void OnTriggerEnter(Collider collision)
	{
		if (!exploded)
		{
			audio.Play();
			Instantiate(explodePrefab, transform.position + new Vector3(0, 0, 0), transform.rotation);
			Instantiate(explodePrefab2, transform.position + new Vector3(0, 0, 0), transform.rotation);
		}
		// Set after the first entry, so later entries do nothing.
		exploded = true;
	}
}
