using System.Collections.Generic;
using UnityEngine;

// The prefabs the GamePlay scene loads or instantiates (registered Resources paths).
public static class Prefabs
{
    public const string Boxes = "Prefabs/Boxes";           // LevelInfo.boxesPrefab of box levels
    public const string TargetFx = "Prefabs/TargetFx";     // DianaScore.fxPrefab
    public const string ExplosionFx = "Prefabs/ExplosionFx"; // TntBox.fxPrefab

    public static void Register()
    {
        Resources.RegisterPrefab(Boxes, BuildBoxes);
        Resources.RegisterPrefab(TargetFx, () => Fx("TargetFx"));
        Resources.RegisterPrefab(ExplosionFx, () => Fx("ExplosionFx"));
    }

    // An effect: a sound played when it appears.
    static GameObject Fx(string name)
    {
        GameObject fx = new GameObject(name);
        Ui.Sound(fx);
        fx.AddComponent<PlayOnEnable>();
        return fx;
    }

    /// <summary>
    /// Four boxes (0.8 m) hanging in the net, 0.6 m behind the goal line, one in each corner of
    /// the goal as seen from the kicker: reward low left, TNT top left, crystal top right, reset
    /// low right. A goal in that corner breaks the box. Placed at BoxManager.boxesPos (the middle of
    /// the goal line). No gravity, so they stay up when BoxManager makes them solid bodies.
    /// </summary>
    static GameObject BuildBoxes()
    {
        GameObject root = new GameObject("Boxes");
        BoxContent content = root.AddComponent<BoxContent>();
        content.boxes = new List<Rigidbody>();

        content.boxes.Add(Box<BoxReward>("RewardBox", root, new Vector3(-2.6f, 0.5f, 0.6f)).GetComponent<Rigidbody>());

        TntBox tnt = Box<TntBox>("TntBox", root, new Vector3(-2.6f, 2.0f, 0.6f));
        tnt.fxPrefab = Resources.Load<GameObject>(ExplosionFx);
        content.boxes.Add(tnt.GetComponent<Rigidbody>());

        CrystalBox crystal = Box<CrystalBox>("CrystalBox", root, new Vector3(2.6f, 2.0f, 0.6f));
        crystal.fragments = new List<Rigidbody>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject fragment = Ui.Thing("Fragment" + i, crystal.gameObject, Vector3.zero);
            fragment.transform.localScale = Vector3.one * 0.5f;
            fragment.AddComponent<MeshRenderer>();
            Rigidbody body = fragment.AddComponent<Rigidbody>();
            body.isKinematic = true;
            crystal.fragments.Add(body);
        }
        content.boxes.Add(crystal.GetComponent<Rigidbody>());

        content.boxes.Add(Box<BoxReset>("ResetBox", root, new Vector3(2.6f, 0.5f, 0.6f)).GetComponent<Rigidbody>());
        return root;
    }

    static T Box<T>(string name, GameObject parent, Vector3 position) where T : Component
    {
        GameObject box = Ui.Thing(name, parent, position);
        box.transform.localScale = Vector3.one * 0.8f;
        Rigidbody body = box.AddComponent<Rigidbody>();
        body.useGravity = false;
        box.AddComponent<BoxCollider>();
        Ui.Sound(box);
        box.AddComponent<MeshRenderer>();
        return box.AddComponent<T>();
    }
}
