/*
 * Scales the sprite to 15 on every axis at Start and, through Display, places it at a given local
 * position and Euler rotation.
 */
using UnityEngine;

public class NotesRenderer : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    private void Start()
    {
        spriteRenderer.transform.localScale = new Vector3(15.0f, 15.0f, 15.0f);
    }

    public void Display(Vector3 position, Vector3 rotation)
    {
        spriteRenderer.transform.localPosition = position;
        spriteRenderer.transform.localRotation = Quaternion.Euler(rotation);
    }

    public void Bounce()
    {
    }
}
