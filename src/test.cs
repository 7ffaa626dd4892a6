/*
 * Component whose Awake, Start, Update, LateUpdate and FixedUpdate hooks are all empty.
 */
using UnityEngine;
[System.Serializable]
public class test : MonoBehaviour
{
	public virtual void Awake()
	{
		
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void  LateUpdate()
	{
		
	}
	
	public virtual void  FixedUpdate()
	{
		
	}
}
