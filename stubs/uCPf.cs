// Stand-in for the uCPf colour picker: holds a colour and shows it on its object's Graphic; the
// picker's wheel is not rebuilt.
using UnityEngine;
using UnityEngine.UI;

namespace uCPf
{
    public class ColorPicker : MonoBehaviour
    {
        public Color color = Color.white;

        public void UpdateUI() => GetComponent<Graphic>().color = color;
    }
}
