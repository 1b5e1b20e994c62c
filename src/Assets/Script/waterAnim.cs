/*
 * Animates the object's normal map by loading numbered textures from texture/ocean in turn while
 * flag is set, swapping to the next frame about every eighth Update call.
 */
using System;
using UnityEngine;

[Serializable]
public class waterAnim : MonoBehaviour
{
    public bool flag;

    public int num;

    private int cnt;

    public Texture texture;

    public virtual void Start()
    {
        texture = (Texture)Resources.Load("texture/ocean/" + num, typeof(Texture));
    }

    public virtual void Update()
    {
        if (flag)
        {
            JpgAnimation();
        }
    }

    public virtual void JpgAnimation()
    {
        if (cnt >= 8)
        {
            // Frames wrap after 48: num 48 loads frame 48 and becomes 49, so the next swap resets
            // it to 1.
            if (num > 47)
            {
                num = 1;
            }
            string path = "texture/ocean/" + num;
            // Releases the previous frame's texture before loading the next one.
            Resources.UnloadAsset(texture);
            texture = (Texture)Resources.Load(path, typeof(Texture));
            renderer.material.SetTexture("_BumpMap", texture);
            cnt = 0;
            num++;
        }
        cnt++;
    }

    public virtual void Main()
    {
    }
}
