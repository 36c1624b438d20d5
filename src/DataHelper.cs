using UnityEngine;

public class DataHelper : MonoBehaviour
{
    public static DataHelper Instance;

    // The same prefix as ApplyVehicleProps.ColorPrefix, so the city car wears the colour chosen here.
    [SerializeField] private string colorPrefix;

    void Awake()
    {
        Instance = this;
    }

    public void SetVehicleSelectedColor(Color color)
    {
        PlayerPrefs.SetFloat(colorPrefix + "R", color.r);
        PlayerPrefs.SetFloat(colorPrefix + "G", color.g);
        PlayerPrefs.SetFloat(colorPrefix + "B", color.b);
    }
}
