/*
 * On any 3D trigger entry, loads NextScene and overwrites a save file in a relative data folder
 * with a line naming ReadyScene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndofLevel : MonoBehaviour
{
    public int ReadyScene;
    public int NextScene;
    private void savegame(int i)
    {
        // Creates the folder if needed; an existing folder is left as it is.
        Directory.CreateDirectory("theStickAlpha-remastered_Data");
        StreamWriter sw = new StreamWriter("theStickAlpha-remastered_Data/scenes.sv");
        sw.WriteLine("Scene " + i + " is Ready");
        sw.Close();
    }
    private void OnTriggerEnter(Collider collider)
    {
        // Unity switches scenes only after this frame, so the save below still runs.
        SceneManager.LoadScene(NextScene);
        savegame(ReadyScene);
    }
}
