/*
 * Keeps one scene-wide bubble whose size changes by relative deltas and is applied as its x and y
 * scale.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour
{
    public static BubbleController Instance { get; private set; }
    public float Size { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void UpdateSize(float delta)
    {
        // Size starts at 0, so UpdateSize(2) then UpdateSize(-0.5) leaves the scale at (1.5, 1.5,
        // 1).
        Size += delta;
        transform.localScale = new Vector3(Size, Size, 1);
    }
}
