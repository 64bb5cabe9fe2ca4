using System;
using System.Globalization;
using UnityEngine;

// the typed input: wait S, tap, back, click NAME, hit NAME, pass NAME
public static class Commands
{
    public static string run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Host.step);
                for (int i = 0; i < frames; i++) Host.frame();
                return status();
            case "tap":
                Host.tap();
                break;
            case "back":
                Host.press(KeyCode.Escape);
                break;
            case "click":
                GameObject button = GameObject.Find(name);
                if (button == null) return "no active object named " + name;
                // as NGUI sends it
                button.SendMessage("OnClick");
                break;
            case "hit":
            case "pass":
                GameObject other = target(name);
                if (other == null) return "no active object named " + name + " to " + words[0];
                if (words[0] == "hit") Host.collide(Scene.player, other, Scene.player.transform.position);
                else Host.trigger(Scene.player, other);
                break;
            default:
                return "unknown command: " + line;
        }
        Host.frame();
        return status();
    }

    // the first active object whose name starts with name and whose collider still counts
    public static GameObject target(string name)
    {
        return Host.scene.Find(g => g.activeInHierarchy && g.name.StartsWith(name) && g.GetComponent<Collider2D>() != null && g.GetComponent<Collider2D>().enabled);
    }

    public static string status()
    {
        MenuScreen screen = MenuManager.currentScreen;
        Rigidbody2D body = Scene.player.GetComponent<Rigidbody2D>();
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} screen={1} state={2} score={3} combo={4} bestscore={5} bestcombo={6} player={7} vy={8:0.00} timeScale={9} volume={10}",
            Time.time, screen == null ? "none" : screen.name, MenuManager.gameState, Movement.score, Movement.combo,
            PlayerPrefs.GetInt("bestscore"), PlayerPrefs.GetInt("bestcombo"), Scene.player.transform.position, body.velocity.y,
            Time.timeScale, AudioListener.volume);
    }
}
