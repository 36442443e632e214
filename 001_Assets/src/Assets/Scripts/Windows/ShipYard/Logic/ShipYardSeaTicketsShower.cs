/*
 * Shows the player's sea ticket count once in Awake, falling back to a Text on the same object
 * when none is assigned, and logging an error if there is still none.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipYardSeaTicketsShower : MonoBehaviour
{
    public Text SeaTicketsLabel;
    
    private void Awake()
    {
        if (SeaTicketsLabel == null)
        {
            SeaTicketsLabel = GetComponent<Text>();
        }

        if (SeaTicketsLabel == null)
        {
            Debug.LogError("Не задана ссылка на лейбу для выставления кол-ва билетов в морское путешествие, инициализация ее отменена");
            return;
        }

        SeaTicketsLabel.text = Profile.instance.seaTickets.ToString();
    }
}
