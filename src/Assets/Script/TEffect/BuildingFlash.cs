/*
 * Flashes a mesh's first material to flashColor and, through Invoke, restores the color captured
 * in Start after flashTime seconds.
 */
using UnityEngine;

public class BuildingFlash : MonoBehaviour 
{
    private Material buildingMaterial;
    public Color flashColor;

    private Color originColor;

    public float flashTime = 0.2f;



    void Start() 
    {
        MeshRenderer mr = transform.GetComponent<MeshRenderer>();
        // Reading materials gives this renderer its own instances, so the tint does not change the
        // shared asset.
        buildingMaterial = mr.materials[0];
        originColor = buildingMaterial.color;
    }
    void Update()
    {
     
    }

    public void ColorRevert()
    {
        buildingMaterial.color = originColor;
    }

    public void ColorInstead()
    {
        buildingMaterial.color = flashColor;
        Invoke("ColorRevert", flashTime);
    }
    

    
}
