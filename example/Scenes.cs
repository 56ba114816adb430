using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds each build index's scene in code, as the engine would load it: 0 the title, 10 the opening,
/// 1 to 9 one stage laid along z from the player's start.
/// </summary>
public static class Scenes
{
    public static void Build(int index)
    {
        if (index == 0)
        {
            new GameObject("Menu").AddComponent<ButtonScript>();
        }
        else if (index == 10)
        {
            GameObject opening = new GameObject("Opening");
            opening.AddComponent<VideoPlayer>().clip = new VideoClip { length = 1 };
            opening.AddComponent<Opening>();
        }
        else
        {
            Stage();
        }
        new GameObject("Music").AddComponent<MusicScript>();
    }

    private static void Stage()
    {
        Box("Ground", new Vector3(0, -0.5f, 10), new Vector3(2, 1, 30), "Ground");
        GameObject player = Box("player", Vector3.zero, new Vector3(0.3f, 0.5f, 0.2f), "Player");
        player.GetComponent<Collider>().center = new Vector3(0, 0.25f, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<MoveScript>();

        new GameObject("NumOfCoin").AddComponent<Text>();
        foreach (string text in new[] { "EnemyDeadText", "HightDeadText", "CoinDeadText", "AmmoDeadText", "AmmoDeadText2", "PointDeadText", "ContunueText", "ContunueText2" })
        {
            Shape(text, Vector3.zero, null, false);
        }

        GameObject sign = Trigger("TutorialSign", new Vector3(0, 0.25f, 1), new Vector3(1, 0.5f, 0.02f));
        sign.AddComponent<PauseScript>();
        Shape("SignText", Vector3.zero, sign, false);

        Coin("Coin1", 2f);
        Coin("Coin2", 2.8f);

        // Standing in the reload zone arms the enemy; its ammo waits in front of it.
        Trigger("EnemyReload", new Vector3(0, 0.15f, 4.5f), new Vector3(1, 0.3f, 0.3f), "EnemyReload");
        GameObject enemy = Trigger("Enemy", new Vector3(0, 0.25f, 6), new Vector3(0.5f, 0.5f, 0.4f));
        enemy.AddComponent<Animator>();
        Shape("AmmoSlimeBody", Vector3.zero, enemy, true, 0.1f).tag = "AmmoSlime";
        for (int i = 1; i <= 3; i++)
        {
            GameObject ammo = Trigger("Ammo" + i, new Vector3(0, 0.25f, 5.6f), new Vector3(0.1f, 0.1f, 0.1f));
            ammo.AddComponent<MeshRenderer>().enabled = false;
            ammo.AddComponent<AmmoScript>();
        }

        // The slime's group sits 1.36 down, so the localPosition the script gives the grown slime
        // keeps its bottom on the ground.
        Trigger("JumpEnemyReload", new Vector3(0, 0.15f, 8), new Vector3(1, 0.3f, 0.6f), "JumpEnemyReload");
        GameObject group = new GameObject("JumpEnemyGroup");
        group.transform.position = new Vector3(0, -1.36f, 0);
        GameObject slime = Box("JumpEnemy", new Vector3(0, 1.5f, 9.5f), new Vector3(0.6f, 10, 0.6f), "EnemyUAC", group);
        slime.GetComponent<Collider>().size = new Vector3(1, 0.028f, 1);
        Collider touch = slime.AddComponent<Collider>();
        touch.size = new Vector3(1, 0.028f, 1);
        touch.isTrigger = true;
        slime.AddComponent<Animator>();
        for (int i = 1; i <= 3; i++)
        {
            Shape("SlimePart" + i, new Vector3(0, -0.05f, (i - 1) * 0.2f), slime, true).tag = "JumpSlime";
        }
        slime.AddComponent<JumpEnemyScript>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject point = Trigger("JumpCoin" + i, new Vector3(0, 0.7f + 0.25f * i, 9.5f), new Vector3(0.1f, 0.1f, 0.1f), "Point");
            point.AddComponent<MeshRenderer>().enabled = false;
            point.AddComponent<PointScript>();
        }
        Trigger("SlimeMoveWallR", new Vector3(0, 0.5f, 8.7f), new Vector3(1, 1, 0.1f));
        Trigger("SlimeMoveWallL", new Vector3(0, 0.5f, 10.3f), new Vector3(1, 1, 0.1f));

        // A step 1.8 high with the goal on top. The high-jump zone before it tops out at the ground,
        // where the ground ray meets it; the step height is read as the step's y minus the zone's y.
        GameObject step = Box("Step", new Vector3(0, 0.9f, 13), new Vector3(1, 1.8f, 1.2f), "Ground");
        Trigger("HighJumpZone", new Vector3(0, -0.9f, 12), new Vector3(1, 1.9f, 0.8f), "HighJumpZone", step);
        Trigger("Goal", new Vector3(0, 2.05f, 13.2f), new Vector3(0.4f, 0.5f, 0.3f)).AddComponent<GoalScript>();
    }

    private static void Coin(string name, float z)
    {
        GameObject coin = Trigger(name, new Vector3(0, 0.25f, z), new Vector3(0.2f, 0.2f, 0.05f));
        coin.AddComponent<MeshRenderer>();
        coin.AddComponent<CoinScript>();
        Shape("Rim", Vector3.zero, coin, true);
    }

    /// <summary>An object with a MeshRenderer and no collider; a position under a parent is local.</summary>
    private static GameObject Shape(string name, Vector3 position, GameObject parent, bool shown, float alpha = 1)
    {
        GameObject shape = new GameObject(name);
        shape.transform.parent = parent?.transform;
        shape.transform.localPosition = position;
        MeshRenderer renderer = shape.AddComponent<MeshRenderer>();
        renderer.enabled = shown;
        renderer.material.color = new Color(1, 1, 1, alpha);
        return shape;
    }

    /// <summary>An object with a solid box collider; a position under a parent is local.</summary>
    private static GameObject Box(string name, Vector3 position, Vector3 scale, string tag, GameObject parent = null)
    {
        GameObject box = new GameObject(name) { tag = tag };
        box.transform.parent = parent?.transform;
        box.transform.localPosition = position;
        box.transform.localScale = scale;
        box.AddComponent<Collider>();
        return box;
    }

    /// <summary>A box whose collider is a trigger; its position is the world position.</summary>
    private static GameObject Trigger(string name, Vector3 position, Vector3 scale, string tag = "Untagged", GameObject parent = null)
    {
        GameObject trigger = Box(name, Vector3.zero, scale, tag, parent);
        trigger.transform.position = position;
        trigger.GetComponent<Collider>().isTrigger = true;
        return trigger;
    }
}
