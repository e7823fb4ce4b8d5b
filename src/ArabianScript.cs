using UnityEngine;

/// <summary>
/// Reverses the characters of each TextMesh line for Arabic while keeping the order of the lines.
/// </summary>
public class ArabianScript : MonoBehaviour {

	private TextMesh ves;

	private bool resetAligment;

	// Use this for initialization
	void Awake () {
		ves = this.gameObject.GetComponent<TextMesh> ();
	}

	public void ReorderTexts () {

        // A second call on the same text reverses it back, except that trailing newlines are lost
        // to the TrimEnd below.
        if (JeziciAnimacije.izabraniJezik == "_ar" )
        {

            if (ves == null) {
                ves = this.gameObject.GetComponent<TextMesh> ();
            }

            if (ves != null) {

			
                string originalText = ves.text;
                string[] textArray = originalText.Split (new char[]{ '\n' });

                ves.text = string.Empty;

                //vrti ga od nazad
                for (int list = 0 ; list < textArray.Length ; list++) {
                    char[] dataArray = textArray [list].ToCharArray ();
                    for (int i = dataArray.Length - 1 ; i >= 0 ; i--) {
                        ves.text += dataArray [i];
                    }

                    ves.text += "\n";
				
                }

                //obrisi zadnji red koji ne treba
                ves.text = ves.text.TrimEnd (new char[]{ '\n' });


                // Left alignment is switched to Center and remembered so that a later call in
                // another language restores it.
                if (ves.alignment == TextAlignment.Left) {
                    resetAligment = true;
                    ves.alignment = TextAlignment.Center;
                }
            }
		
        } else if (resetAligment) {
            //resetuj aligment i postavi ga na levo
            resetAligment = false;

            // ves is non-null here, because resetAligment is only set after ves was found.
            ves.alignment = TextAlignment.Left;
        }
	}
}
