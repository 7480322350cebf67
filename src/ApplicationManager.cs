/*
 * Offers a public Quit method that closes the running application through Application.Quit.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour {
    public void Quit()
    {
        Application.Quit();
    }
}
