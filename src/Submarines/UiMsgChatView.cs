/*
 * Fills one chat row from a ChatMessage: the text, the sender name, and the send time converted to
 * local time as 24-hour HH:mm.
 */
using DraviBex.ChatClient;
using TMPro;
using UnityEngine;

namespace Submarines
{
    public partial class UiMsgChatView : MonoBehaviour
    {
       [SerializeField]
       private TextMeshProUGUI _msg;
       [SerializeField]
       private TextMeshProUGUI _time;
       [SerializeField]
       private TextMeshProUGUI _sender;

       public void SetMsg(ChatMessage msg)
        {
            _msg.text = msg.Message;
            _time.text = msg.Time.ToLocalTime().ToString("HH:mm");
            _sender.text = msg.FromName;
        }
    }
}
