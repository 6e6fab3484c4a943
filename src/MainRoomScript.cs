using UnityEngine;

public class MainRoomScript : MonoBehaviour
{
    public GameObject[] Rooms;

    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject room in Rooms)
        {
            room.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        int i = PlayerPrefs.GetInt("LevelsSave");

        Rooms[i].SetActive(true);

        gameObject.SetActive(false);
    }
}
