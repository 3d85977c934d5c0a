/*
 * Shows a color preview built from four text inputs. Start takes the first four children of this
 * object as the red, green, blue and alpha rows. Update re-reads their input fields every frame
 * and tints the first Image found on this object or below, but only once all four fields are
 * non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Move_Editor.Script;

public class Colors : MonoBehaviour
{
    public GameObject R;
    public GameObject G;
    public GameObject B;
    public GameObject A;
    private void Start()
    {
        R = this.transform.GetChild(0).gameObject;
        G = this.transform.GetChild(1).gameObject;
        B = this.transform.GetChild(2).gameObject;
        A = this.transform.GetChild(3).gameObject;
    }
    private void Update()
    {
        if (R.GetComponentInChildren<InputField>().text != "" && G.GetComponentInChildren<InputField>().text != "" && B.GetComponentInChildren<InputField>().text != "" && A.GetComponentInChildren<InputField>().text != "")
        {
            float Ra = 1;
            float Ga = 1;
            float Ba = 1;
            float Aa = 1;
            // TryParse uses the current culture and sets its out value to 0 when it fails, so
            // "abc" in any field gives a 0 component rather than the preset 1.
            float.TryParse(R.GetComponentInChildren<InputField>().text, out Ra);
            float.TryParse(G.GetComponentInChildren<InputField>().text, out Ga);
            float.TryParse(B.GetComponentInChildren<InputField>().text, out Ba);
            float.TryParse(A.GetComponentInChildren<InputField>().text, out Aa);
            GetComponentInChildren<Image>().color = new Color(Ra, Ga, Ba,Aa);
        }
    }
}
