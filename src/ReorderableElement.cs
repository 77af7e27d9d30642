using UnityEngine;
using UnityEngine.UI;

	/// <summary>
	/// List element for a reorderable UI list; the Unity message bodies are empty, so it adds no
	/// behaviour of its own.
	/// </summary>
	public class ReorderableElement : UnityEngine.UI.Extensions.ReorderableListElement
	{

	    void Start()
	    {
	
	    }

	    // Update is called once per frame
	    void Update()
	    {
	    }
	}
