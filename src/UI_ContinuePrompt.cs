using UnityEngine;

public class UI_ContinuePrompt : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void EventLoadGame()
    {
        // gameController.instance must be set before a button triggers this.
        gameController.instance.chooseLoadGame();
    }


    public void EventNewGame()
    {
        gameController.instance.chooseNewGame();
    }

}
