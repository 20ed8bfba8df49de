/*
 * Hides both player objects, then enables P1 on the server or host and P2 on every client.
 */
using UnityEngine;
using UnityEngine.Networking;

public class AssignPlayers : NetworkBehaviour
{
    [SerializeField] private GameObject P1;
    [SerializeField] private GameObject P2;

    void Start()
    {
        P1.SetActive(false);
        P2.SetActive(false);
        if (isServer)
        {
            P1.SetActive(true);
        }
        else P2.SetActive(true);
    }

    void Update()
    {
    }
}
