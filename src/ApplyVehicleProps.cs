/*
 * Reads a colour saved in PlayerPrefs under keys built from ColorPrefix and paints this vehicle's
 * body meshes with it on start; separate public methods show or hide the partner object.
 */
using UnityEngine;

public class ApplyVehicleProps : MonoBehaviour {

    public GameObject partnerInVehicle;
    public string ColorPrefix;
    public Color MyColor;


    void Start()
    {
        // Keys that were never saved read as 0, so an unsaved colour paints the body black.
        float r = PlayerPrefs.GetFloat(ColorPrefix + "R");
        float g = PlayerPrefs.GetFloat(ColorPrefix + "G");
        float b = PlayerPrefs.GetFloat(ColorPrefix + "B");
        MyColor = new Color(r, g, b);

        ApplyColor(MyColor);
    }


    void ApplyColor(Color _clr)
    {
        Debug.Log("Applying Color " + _clr);
        GameObject[] allVehiclesBodys = CustomUtilities.FindGameObjectsInChilderenWithTag(gameObject, "VehicleBody", false);
		foreach (GameObject bdy in allVehiclesBodys)
        {

            Material[] mats = bdy.GetComponent<MeshRenderer>().materials;
			foreach (Material mat in mats)
            {
				if (mat.name.Contains ("body")) {
					mat.color = _clr;
				}
				// A name with "oppositebody" also contains "body", so it first takes the colour
				// and is then overwritten with its inverse, e.g. (0.2, 0.5, 1) becomes (0.8, 0.5,
				// 0).
				if (mat.name.Contains ("oppositebody")) {
					mat.color = new Color (1 - _clr.r, 1 - _clr.g, 1 - _clr.b);
				}
            }
        }
    }



    public void ActivateSelectedPartner()
    {
        partnerInVehicle.SetActive(true);
    }

    public void DeActivateSelectedPartner()
    {
        partnerInVehicle.SetActive(false);
    }




}
