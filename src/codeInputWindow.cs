/*
 * A keypad window that builds a string of at most ten characters and shows it on a child lcd
 * object as rich text, white normally and red after errorLcd. ok sends the string to the
 * grandparent object as sendCode. windowClose clears the string and hides the parent.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class codeInputWindow : MonoBehaviour
{
    public string curString;
    public GameObject lcd;

    public void Awake()
    {
        this.lcd = ((Component) this.transform.FindChild("lcd")).gameObject;
    }

    public virtual void inputNumber(int n)
    {
        // -1 acts as backspace: "123" becomes "12", and an empty string stays empty. Input
        // arriving at ten characters or more is ignored.
        if (n != -1)
        {
            if (this.curString.Length < 10)
                this.curString = RuntimeServices.op_Addition(this.curString, n.ToString());
        }
        else if (this.curString.Length > 0)
            this.curString = this.curString.Substring(0, this.curString.Length - 1);
        this.lcd.SendMessage("setText", (object) RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color='#ffffff'>", this.curString), "</color>"));
    }

    public virtual void windowClose()
    {
        this.resetLcd();
        ((Component) this.transform.parent).gameObject.active = false;
    }

    public virtual void ok()
    {
        ((Component) this.transform.parent.parent).gameObject.SendMessage("sendCode", (object) this.curString);
    }

    public virtual void errorLcd()
    {
        this.lcd.SendMessage("setText", (object) RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color='#ff0000'>", this.curString), "</color>"));
    }

    public virtual void resetLcd()
    {
        this.curString = string.Empty;
        this.lcd.SendMessage("setText", (object) "<color='#ffffff'></color>");
    }

    public virtual void Main()
    {
    }
}
