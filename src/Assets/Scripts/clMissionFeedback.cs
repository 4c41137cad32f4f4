using UnityEngine;
using TMPro;


/// <summary>
/// Self-destroying feedback label. It fades the text and its backing in, holds, fades both out,
/// then removes its own GameObject.
/// </summary>
public class clMissionFeedback : MonoBehaviour
{
    public TextMeshPro text;
    public clMenuColorFader textFader;
    public clMenuColorFader baseFader;

    private float elapsedTime;
    private int currentState;

    // Use this for initialization
    void Start ()
    {
        textFader.SetFadedOut();
        baseFader.SetFadedOut();
        textFader.FadeIn(false);
        baseFader.FadeIn(false);
        elapsedTime = 0.0f;
        currentState = 0;
    }
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// 0 counts time since Start and runs alongside the fade-in. 1 waits for the text fade-out
		// to end. 2 only idles while the delayed Destroy runs.
		switch(currentState)
        {
            case 0:
                elapsedTime += Time.deltaTime;

                // Fade-out starts just over one second after Start, whether or not the fade-in has
                // finished.
                if(elapsedTime > 1.0f)
                {
                    textFader.FadeOut(false);
                    baseFader.FadeOut(false);
                    currentState = 1;
                }
                break;
            case 1:
                if(textFader.IsIdle())
                {
                    // The state moves to 2 before Destroy so the destroy is requested only once.
                    currentState = 2;
                    Destroy(this.gameObject, 0.2f);
                }

                break;
            case 2:
                break;
        }

    }

    public void SetText(string theText)
    {
        // Strings longer than 19 characters are wrapped at 15 characters per line. Shorter ones
        // are kept as a single line.
        if(theText.Length > 19)
        {
            text.text = clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd(15, theText);
        }
        else
        {
            text.text = theText;
        }

        int lineBreakCount = 0;

        for(int i = 0; i < text.text.Length; i++)
        {
            if(text.text[i] == '\n')
            {
                lineBreakCount++;
            }
        }

        // Three or more lines make the backing 1.5 times taller and shift both objects down 0.2.
        // Each call that hits this scales and shifts again.
        if(lineBreakCount > 1)
        {
            baseFader.gameObject.transform.localScale = new Vector3(baseFader.gameObject.transform.localScale.x,
                                                                    baseFader.gameObject.transform.localScale.y*1.5f,
                                                                    baseFader.gameObject.transform.localScale.z);
            baseFader.gameObject.transform.Translate(0, -0.2f, 0);
            text.gameObject.transform.Translate(0, -0.2f, 0);
        }
    }
}
