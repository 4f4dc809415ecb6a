/*
 * Asks the password of a magic door. showPasswordModal opens it with the expected password and the
 * action that opens the door; validatePassword runs that action and closes the modal only for the
 * right password (case and surrounding spaces ignored), otherwise it says the password is wrong.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PasswordModal : MonoBehaviour
{
    public InputField passwordInput;
    public Text messageText;
    private string password;
    private Action onRightPassword;

    public void showPasswordModal(string password, Action onRightPassword)
    {
        this.password = password;
        this.onRightPassword = onRightPassword;
        passwordInput.text = string.Empty;
        messageText.text = Strings.Get("ENTER_THE_PASSWORD");
        gameObject.SetActive(true);
        Debug.Log("Password asked for the magic door");
    }

    public void validatePassword(string entry)
    {
        if (!entry.Trim().Equals(password, StringComparison.OrdinalIgnoreCase))
        {
            messageText.text = Strings.Get("WRONG_PASSWORD");
            Debug.Log("Wrong password: " + entry);
            return;
        }
        Debug.Log("Right password, the magic door opens");
        gameObject.SetActive(false);
        onRightPassword();
    }
}
