using UnityEngine;

public class TextCl : MonoBehaviour 
{
	TextMesh m_Mesh;
	// Use this for initialization
	void Start () 
	{
		m_Mesh = GetComponent<TextMesh>();
	}
	
	public void SetText(string Text)
	{
		// SetText called before Start has run is logged and dropped.
		if(!m_Mesh)
		{
			Debug.Log("Error TheTextMesh Has Not Find");
			return;	
		}
		
		m_Mesh.text = Text;
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Copying the camera rotation each frame keeps the text facing the camera.
		transform.rotation = Camera.mainCamera.transform.rotation;
		MeshRenderer mr = GetComponent<MeshRenderer>();
		mr.material.color = Color.black;
	}
}
