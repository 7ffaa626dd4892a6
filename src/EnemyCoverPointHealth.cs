/*
 * Tracks hit points for a destructible cover object; each ReduceCPHealth call subtracts the damage
 * and spawns smoke at the object. Awake points the static delegate at the most recently woken
 * instance.
 */
using UnityEngine;

[System.Serializable]
public class EnemyCoverPointHealth : MonoBehaviour 
{
	public int health = 5;
	[HideInInspector]
	public int eCPTag;
	public Transform hitEffect;
	public Transform smokeEffect;
	[System.NonSerialized]
	static public EnemyCoverPointHealth @delegate;
	
	public virtual void  Awake ()
	{
		eCPTag = 1;
        @delegate = this;
		
	}
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  ReduceCPHealth ( RaycastHit hit ,   int amount  )
	{
		health -= amount;
			Transform smokeClone  = (Transform)Instantiate(smokeEffect.transform,transform.position,smokeEffect.transform.localRotation);
		// At zero or below, the camera shakes and the object is destroyed; in both branches a hit
		// effect appears at the ray's contact point.
		if(health <= 0)
		{
			iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount",new Vector3(.08f,.05f,0f),"time" ,.05f));
			Transform hitClone = (Transform)Instantiate(hitEffect,hit.point,hitEffect.localRotation);
			Destroy(transform.gameObject);
		}
		else
		{
		
			Transform hitClone = (Transform)Instantiate(hitEffect,hit.point,hitEffect.localRotation);
			
		}
	}

	public virtual void  Main ()
	{
	}

}
