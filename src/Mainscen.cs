using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Mainscen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void MenuButton()
    {
        // Loads by build index, so reordering scenes in Build Settings changes which scene opens.
        SceneManager.LoadScene(1);
    }
    public void testButton()
    {
        SceneManager.LoadScene(2);
    }
}
