using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

public void backToMenu()
    {
        // Scene build index 0 is loaded as the menu.
        SceneManager.LoadSceneAsync(0);
    }
}
