using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Keeps copies of a prefab under a parent object. GetElement hands out a free copy, active, and
/// makes a new one when none is free; ReleaseElement takes a copy back.
/// </summary>
public class PoolingSystem<T> where T : GameObject
{
	T										prefab;
	GameObject								parent;
	List<T>									free						= new List<T>();

	//---------------------------------------------------------------
	public PoolingSystem( T prefab, int count, GameObject parent ) {
		this.prefab									= prefab;
		this.parent									= parent;

		for( int i=0; i<count; i++ ) {
			ReleaseElement( NewElement(), true );
		}
	}

	//---------------------------------------------------------------
	public T GetElement() {
		// A copy destroyed since its release tests as null and is dropped.
		while( free.Count > 0 ) {
			T element								= free[free.Count - 1];
			free.RemoveAt( free.Count - 1 );

			if( element != null ) {
				element.SetActive( true );
				return element;
			}
		}
		return NewElement();
	}

	//---------------------------------------------------------------
	public void ReleaseElement( T element, bool deactivate ) {
		if( deactivate ) {
			element.SetActive( false );
		}
		if( !free.Contains( element ) ) {
			free.Add( element );
		}
	}

	//---------------------------------------------------------------
	T NewElement() {
		T element									= Object.Instantiate( prefab, Vector3.zero, Quaternion.identity ) as T;
		if( parent != null ) {
			element.transform.parent				= parent.transform;
		}
		return element;
	}
}
