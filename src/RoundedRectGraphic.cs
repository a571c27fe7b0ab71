using UnityEngine;
using UnityEngine.UI;

using System;

[ExecuteInEditMode]
public class RoundedRectGraphic : Graphic {

    /// <summary>
    /// Keep radius at most half the smaller side, or the strips and corner fans overlap.
    /// </summary>
    [Range(0, 200)]
    public int radius;
    public bool hasTop;

    /// <summary>
    /// A full-width middle quad, a bottom strip, an optional top strip and four 20-step corner
    /// fans; without hasTop the top corners stay square.
    /// </summary>
    protected override void OnPopulateMesh (VertexHelper vh) {

        Vector2 topLeft = Vector2.zero, bottomRight = Vector2.zero;

        topLeft.x = 0;
        topLeft.y = 0;
        bottomRight.x = 1;
        bottomRight.y = 1;

        // After subtracting the pivot and scaling by rect size, topLeft holds the minimum corner
        // (lowest x and y) and bottomRight the maximum. Example: pivot 0.5, width 100 gives x from
        // -50 to 50.
        topLeft.x -= rectTransform.pivot.x;
        topLeft.y -= rectTransform.pivot.y;
        bottomRight.x -= rectTransform.pivot.x;
        bottomRight.y -= rectTransform.pivot.y;

        topLeft.x *= rectTransform.rect.width;
        topLeft.y *= rectTransform.rect.height;
        bottomRight.x *= rectTransform.rect.width;
        bottomRight.y *= rectTransform.rect.height;

        vh.Clear();

        UIVertex uiVertex = UIVertex.simpleVert;
        // Vertices 0-3: middle quad from radius above the bottom up to the top edge, or to radius
        // below it when hasTop.
        uiVertex.position = new Vector2(topLeft.x, topLeft.y + radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new Vector2(topLeft.x, bottomRight.y - (hasTop? radius : 0));
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomRight.x, bottomRight.y- (hasTop? radius : 0));
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomRight.x, topLeft.y+ radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        // Vertices 4-7: top strip between the top corners; 4 and 7 are the top corner centres.
        // Always added, triangulated only when hasTop.
        uiVertex.position = new Vector2(topLeft.x+ radius, bottomRight.y - radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topLeft.x+ radius, bottomRight.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomRight.x- radius, bottomRight.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomRight.x- radius, bottomRight.y- radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        // Vertices 8-11: bottom strip; 8 and 11 are the bottom corner centres.
        uiVertex.position = new Vector2(topLeft.x+ radius, topLeft.y+ radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topLeft.x+ radius, topLeft.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomRight.x- radius, topLeft.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomRight.x- radius, topLeft.y+ radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        // Each arc holds segment points strictly between its ends, stepping 90/(segment+1) degrees
        // (about 4.3 for 20); the ends are strip and quad vertices. Arc k starts at index 12 +
        // k*segment: bottom-left, bottom-right, top-left, top-right.
        int segment = 20;
        for (int i = 1; i <= segment; i++)
        {
            float radian = -Mathf.PI / 2 * (1 + (float)i / (segment + 1));
            uiVertex.position = new Vector2(topLeft.x + radius + Mathf.Cos(radian) * radius, topLeft.y + radius + Mathf.Sin(radian) * radius);
            uiVertex.color = color;
            vh.AddVert(uiVertex);
        }

        for (int i = 1; i <= segment; i++)
        {
            float radian = -Mathf.PI / 2 * ((float)i / (segment + 1));
            uiVertex.position = new Vector2(bottomRight.x - radius + Mathf.Cos(radian) * radius, topLeft.y + radius + Mathf.Sin(radian) * radius);
            uiVertex.color = color;
            vh.AddVert(uiVertex);
        }

        // The top arcs are added even without hasTop and then go unused.
        for (int i = 1; i <= segment; i++)
        {
            float radian = Mathf.PI / 2 * (1 + (float)i / (segment + 1));
            uiVertex.position = new Vector2(topLeft.x + radius + Mathf.Cos(radian) * radius, bottomRight.y - radius + Mathf.Sin(radian) * radius);
            uiVertex.color = color;
            vh.AddVert(uiVertex);
        }

        for (int i = 1; i <= segment; i++)
        {
            float radian = Mathf.PI / 2 * ((float)i / (segment + 1));
            uiVertex.position = new Vector2(bottomRight.x - radius + Mathf.Cos(radian) * radius, bottomRight.y - radius + Mathf.Sin(radian) * radius);
            uiVertex.color = color;
            vh.AddVert(uiVertex);
        }
        

        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);

        if (hasTop)
        {
            // 4 5 6
            // 6 7 4
            vh.AddTriangle(4, 5, 6);
            vh.AddTriangle(6, 7, 4);
        }
        

        vh.AddTriangle(8, 9, 10);
        vh.AddTriangle(10, 11, 8);

        // 8, i , i+1
        // 8, 9, 12
        // 8, 0 ,12+d-1
        for (int i = 12; i < 12+segment- 1; i++)
        {
            vh.AddTriangle(8, i, i+1);
        }
        // The closing triangles join each fan's first and last arc point to the vertices at the
        // arc ends.
        vh.AddTriangle(8, 9, 12);
        vh.AddTriangle(8, 0, 12+segment-1);

        // 11,i , i+1
        // 11,12+d, 3
        // 11, 10, 12+2d-1
        for (int i = 12+segment; i < 12+2*segment-1; i++)
        {
            vh.AddTriangle(11, i, i+1);
        }
        vh.AddTriangle(11, 3, 12+segment);
        vh.AddTriangle(11, 10, 12+2*segment-1);




        if (hasTop)
        {


            // 4, i, i+1
            // 4 5 12+2d
            // 4 1 12+3d-1
            for (int i = 12+2*segment; i < 12+3*segment-1; i++)
            {
                vh.AddTriangle(4, i, i+1);
            }
            vh.AddTriangle(4, 5, 12+2*segment);
            vh.AddTriangle(4, 1, 12+3*segment-1);

            // 7,i, i+1
            // 7 12+3d, 2
            // 7, 6, 12+4d-1
            for (int i = 12+3*segment; i < 12+4*segment-1; i++)
            {
                vh.AddTriangle(7, i, i+1);
            }
            vh.AddTriangle(7, 2, 12+3*segment);
            vh.AddTriangle(7, 6, 12+4*segment-1);

        }

    }
}
