/*
 * Drives a dropped box by setting its 2D rigidbody velocity on each UpdatePosition call: a steady
 * fall plus a sideways sine sway in a randomly chosen direction. The line renderers are redrawn
 * each call so they stay on the box anchor. RemoveParachute tweens the fall speed from 100 to 500
 * over one second and hides the parachute parts. The object destroys itself after 15 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class MysteriousPackage : MonoBehaviour
{
    public Rigidbody2D rigid;
    public LineRenderer[] lines;
    public Transform boxAnchor;
    public SpriteRenderer parachute;
    public HingeJoint2D boxJoint;
    Vector2 direction;
    float magnitude = 1f;
    float frequency = 1f;
    float speed = 100f;

    void Start()
    {
        direction = Random.Range(0, 2) != 0 ? Vector2.left : Vector2.right;
        Destroy(gameObject, 15f);
    }

    public void RemoveParachute()
    {
        DOVirtual.Float(100f, 500f, 1f, f => speed = f);
        boxJoint.enabled = false;
        parachute.enabled = false;
        foreach (var line in lines)
        {
            line.enabled = false;
        }
    }

    public void UpdatePosition()
    {
        // At 60 fps the fall term is about 100 × 0.0167 ≈ 1.7 units per second, and the sway stays
        // within ±1.
        rigid.velocity = Vector2.down * speed * Time.deltaTime + direction * Mathf.Sin(Time.time * frequency) * magnitude;
        foreach (var line in lines)
        {
            line.SetPosition(1, line.transform.InverseTransformPoint(boxAnchor.position));
        }
    }

}
