/*
 * Keeps a color-picker dock in step with a vehicle's body paint. When enabled, it reads the
 * current color from the first VehicleBody-tagged child, pushes it into the child ColorPicker, and
 * refreshes the picker's UI after a short delay. OnChangeCallBack writes a picked color to the
 * matching materials of every tagged body. Both paths also record the color through DataHelper.
 */
using UnityEngine;
using uCPf;

public class VehicleColorDock : MonoBehaviour

{
    public GameObject _vehicle;

    ColorPicker _colorPicker;

    bool updateRequired = true;

    void Awake()
    {
        // Awake runs before OnEnable, so the picker is cached before OnEnable first reads it.
        _colorPicker = GetComponentInChildren<ColorPicker>();
    }

	void LateUpdate(){

	}

	void UpdateDockColor(){
		_colorPicker.UpdateUI();
	}

    void OnEnable()
    {
		Color vehiclecolor = GetVehicleCurrentColor();

		_colorPicker.color = vehiclecolor;

		// Delays the UI refresh by 0.3s so the picker redraws after its color has been assigned.
		Invoke("UpdateDockColor",0.3f);

		DataHelper.Instance.SetVehicleSelectedColor(vehiclecolor);


    }

    Color GetVehicleCurrentColor()
    {
        // Only the first tagged body is inspected, so it is treated as the source of the vehicle's
        // color.
        var bodies = CustomUtilities.FindGameObjectsInChilderenWithTag(_vehicle, "VehicleBody", false);

        var materials = bodies[0].GetComponent<MeshRenderer>().materials;

		print("Materials Totall: " + materials.Length);
        foreach (var item in materials)
        {
            // Returns the first material whose name contains "body", or white if none match.
            if (item.name.Contains("body"))
            {
                return item.color;
            }
        }

        return Color.white;


    }

    string ColorToHex(Color32 color)
    {
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return hex;
    }

    public void OnChangeCallBack(Color _color)
    {

        var bodies = CustomUtilities.FindGameObjectsInChilderenWithTag(_vehicle, "VehicleBody", false);
        for (var i = 0; i < bodies.Length; i++)
        {
            var materials = bodies[i].GetComponent<MeshRenderer>().materials;


            for (var j = 0; j < materials.Length; j++)
            {
                if (materials[j].name.Contains("body"))
                {
                    materials[j].color = _color;
                }

                // Names containing "oppositebody" also match "body" above, so they first get the
                // picked color and then its inverse. For example, (0.2, 0.5, 1) becomes (0.8, 0.5,
                // 0).
                if (materials[j].name.Contains("oppositebody"))
                {
                    materials[j].color = new Color((1 - _color.r), (1 - _color.g), (1 - _color.b));
                }
            }

        }
		DataHelper.Instance.SetVehicleSelectedColor(_color);
        
    }



}
