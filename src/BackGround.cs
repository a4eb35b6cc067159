/*
 * Tiles a background sprite vertically and recycles tiles as the camera rises. Start stacks
 * TotalSpriteCount copies upward. Update moves the lowest tile to the top once the bottom edge of
 * the camera view passes that tile's centre.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackGround : MonoBehaviour {
    public int OffsetY = -5;
    public Camera Camera;
    public Sprite BackGroundSprite;
    public int TotalSpriteCount;
    protected List<Transform> m_allSpriteRenderers = new List<Transform>();

    protected int m_currentIndex;
    protected float m_spriteHeight;

    Vector3 getSpriteRendererPositionByIndex(int index)
    {
        // Positions assume 100 pixels per unit: with a 512-pixel sprite and OffsetY -5, index 2
        // sits at y 10.24 - 5 = 5.24.
        return new Vector3(0, index * BackGroundSprite.rect.height /100.0f + OffsetY , GlobalZValues.BackGroundZ);
    }

    void moveUp()
    {
        // The list stays ordered bottom to top, so index 0 is the lowest tile and the recycled
        // tile goes to the end.
        var first = m_allSpriteRenderers[0];
        m_allSpriteRenderers.RemoveAt(0);
        first.position = getSpriteRendererPositionByIndex(m_currentIndex);
        m_allSpriteRenderers.Add(first);
        m_currentIndex++;
    }

	// Use this for initialization
	void Start () {
        m_spriteHeight = BackGroundSprite.rect.height;
        for (int i = 0; i < TotalSpriteCount;i++ )
        {
            var go = new GameObject("BGSpriteRenderer");
            go.layer = LayerMask.NameToLayer("Layer_2D");
            go.transform.SetParent(transform);
            go.transform.position = getSpriteRendererPositionByIndex(i);
            var spriteRenderer = go.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = BackGroundSprite;
            m_allSpriteRenderers.Add(go.transform);
        }
        m_currentIndex = TotalSpriteCount;
	}
	
	// Update is called once per frame
	void Update () {
        var cameraPos = Camera.transform.position;
        float cameraViewDisHeight = cameraPos.y - Camera.orthographicSize;

        if (cameraViewDisHeight > m_allSpriteRenderers[0].position.y + m_spriteHeight / 100.0f / 2)
        {
            moveUp();
        }
	}
}
