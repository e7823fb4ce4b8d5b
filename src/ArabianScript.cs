using UnityEngine;

/// <summary>
/// Reverses the characters of each TextMesh line for Arabic while keeping the order of the lines.
/// </summary>
public class ArabianScript : MonoBehaviour {

	private TextMesh textMesh;

	private bool resetAligment;

	// Use this for initialization
	void Awake () {
		textMesh = this.gameObject.GetComponent<TextMesh> ();
	}

	public void ReorderTexts () {

        // A second call on the same text reverses it back, except that trailing newlines are lost
        // to the TrimEnd below.
        if (JeziciAnimacije.izabraniJezik == "_ar" )
        {

            if (textMesh == null) {
                textMesh = this.gameObject.GetComponent<TextMesh> ();
            }

            if (textMesh != null) {

			
                string originalText = textMesh.text;
                string[] textArray = originalText.Split (new char[]{ '\n' });

                textMesh.text = string.Empty;

                //vrti ga od nazad
                for (int line = 0 ; line < textArray.Length ; line++) {
                    char[] dataArray = textArray [line].ToCharArray ();
                    for (int i = dataArray.Length - 1 ; i >= 0 ; i--) {
                        textMesh.text += dataArray [i];
                    }

                    textMesh.text += "\n";
				
                }

                //obrisi zadnji red koji ne treba
                textMesh.text = textMesh.text.TrimEnd (new char[]{ '\n' });


                // Left alignment is switched to Center and remembered so that a later call in
                // another language restores it.
                if (textMesh.alignment == TextAlignment.Left) {
                    resetAligment = true;
                    textMesh.alignment = TextAlignment.Center;
                }
            }
		
        } else if (resetAligment) {
            //resetuj aligment i postavi ga na levo
            resetAligment = false;

            // textMesh is non-null here, because resetAligment is only set after textMesh was found.
            textMesh.alignment = TextAlignment.Left;
        }
	}
}
