/*
 * Exposes itself as a static Instance from Awake and activates the environment selection panel on
 * request.
 */
using UnityEngine;

public class GarageController : MonoBehaviour
{
    public static GarageController Instance;

    [SerializeField] private GameObject enviromentSelPanel;

    void Awake()
    {
        Instance = this;
    }

    public void ShowEnviromentSelPanel()
    {
        enviromentSelPanel.SetActive(true);
    }
}
