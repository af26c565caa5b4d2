/*
 * Opens the chat by activating the panel held in chatPanel.
 */
using UnityEngine;

public class ChatNewGui : MonoBehaviour
{
	public GameObject chatPanel;
	public void openChat()
	{
		chatPanel.SetActive(true);
	}
}
