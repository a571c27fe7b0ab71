/*
 * Builds a UI mesh for a rounded rectangle from a full-width middle band, strips between the
 * corner centers at the bottom and top, and a 20-point fan per corner. With hasTop off, the band
 * reaches the top edge and only the bottom corners are rounded. The triangle indices rely on the
 * exact order in which vertices are added.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

[ExecuteInEditMode]
public class RoundedRectGraphic : Graphic {

    [Range(0, 200)]
    public int radius;
    public bool hasTop;

    protected override void OnPopulateMesh (VertexHelper vh) {

        Vector2 bottomLeft = Vector2.zero, topRight = Vector2.zero;

        bottomLeft.x = 0;
        bottomLeft.y = 0;
        topRight.x = 1;
        topRight.y = 1;

        // After subtracting the pivot and scaling by rect size, bottomLeft holds the minimum corner
        // (lowest x and y) and topRight the maximum. Example: pivot 0.5, width 100 gives x from
        // -50 to 50.
        bottomLeft.x -= rectTransform.pivot.x;
        bottomLeft.y -= rectTransform.pivot.y;
        topRight.x -= rectTransform.pivot.x;
        topRight.y -= rectTransform.pivot.y;

        bottomLeft.x *= rectTransform.rect.width;
        bottomLeft.y *= rectTransform.rect.height;
        topRight.x *= rectTransform.rect.width;
        topRight.y *= rectTransform.rect.height;

        // Drops the previous mesh so each rebuild starts from an empty vertex list.
        vh.Clear();

        // Vertices 0–3 form the middle band, which spans the full width and starts radius above
        // the bottom.
        UIVertex uiVertex = UIVertex.simpleVert;
        uiVertex.position = new Vector2(bottomLeft.x, bottomLeft.y + radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        // Without hasTop the band reaches the top edge, which leaves square top corners.
        uiVertex.position = new Vector2(bottomLeft.x, topRight.y - (hasTop? radius : 0));
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topRight.x, topRight.y- (hasTop? radius : 0));
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topRight.x, bottomLeft.y+ radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        // Vertices 4–7, the top strip, are added even without hasTop, so arc points start at index
        // 12 either way.
        uiVertex.position = new Vector2(bottomLeft.x+ radius, topRight.y - radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomLeft.x+ radius, topRight.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topRight.x- radius, topRight.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topRight.x- radius, topRight.y- radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        // Vertices 8–11 form the bottom strip between the two bottom corner centers.
        uiVertex.position = new Vector2(bottomLeft.x+ radius, bottomLeft.y+ radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(bottomLeft.x+ radius, bottomLeft.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topRight.x- radius, bottomLeft.y);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        uiVertex.position = new  Vector2(topRight.x- radius, bottomLeft.y+ radius);
        uiVertex.color = color;
        vh.AddVert(uiVertex);

        // Arc points sit at i/(segment+1) of each quarter turn for i from 1 to 20, so both ends
        // are left out and the strip and band vertices supply them; 12 + 4×20 gives 92 vertices.
        int segment = 20;
        for (int i = 1; i <= segment; i++)
        {
            // Bottom-left arc, indices 12–31, with angles between -π/2 and -π around (left+radius,
            // bottom+radius); with radius 10 on a centered 100×50 rect that center is (-40, -15).
            float radian = -Mathf.PI / 2 * (1 + (float)i / (segment + 1));
            uiVertex.position = new Vector2(bottomLeft.x + radius + Mathf.Cos(radian) * radius, bottomLeft.y + radius + Mathf.Sin(radian) * radius);
            uiVertex.color = color;
            vh.AddVert(uiVertex);
        }

        for (int i = 1; i <= segment; i++)
        {
            // Bottom-right arc, indices 32–51, with angles between 0 and -π/2.
            float radian = -Mathf.PI / 2 * ((float)i / (segment + 1));
            uiVertex.position = new Vector2(topRight.x - radius + Mathf.Cos(radian) * radius, bottomLeft.y + radius + Mathf.Sin(radian) * radius);
            uiVertex.color = color;
            vh.AddVert(uiVertex);
        }

        for (int i = 1; i <= segment; i++)
        {
            // Top-left arc, indices 52–71, with angles between π/2 and π; it is triangulated only
            // with hasTop.
            float radian = Mathf.PI / 2 * (1 + (float)i / (segment + 1));
            uiVertex.position = new Vector2(bottomLeft.x + radius + Mathf.Cos(radian) * radius, topRight.y - radius + Mathf.Sin(radian) * radius);
            uiVertex.color = color;
            vh.AddVert(uiVertex);
        }

        for (int i = 1; i <= segment; i++)
        {
            // Top-right arc, indices 72–91, with angles between 0 and π/2.
            float radian = Mathf.PI / 2 * ((float)i / (segment + 1));
            uiVertex.position = new Vector2(topRight.x - radius + Mathf.Cos(radian) * radius, topRight.y - radius + Mathf.Sin(radian) * radius);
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
            // Fan around bottom-left center 8; the two closing triangles join the first arc point
            // to 9 (straight down) and the last to 0 (straight left).
            vh.AddTriangle(8, i, i+1);
        }
        vh.AddTriangle(8, 9, 12);
        vh.AddTriangle(8, 0, 12+segment-1);

        // 11,i , i+1
        // 11,12+d, 3
        // 11, 10, 12+2d-1
        for (int i = 12+segment; i < 12+2*segment-1; i++)
        {
            // Fan around center 11, closed by vertex 3 at angle 0 and vertex 10 at -π/2.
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
                // Fan around center 4, closed by vertex 5 above and vertex 1 to the left.
                vh.AddTriangle(4, i, i+1);
            }
            vh.AddTriangle(4, 5, 12+2*segment);
            vh.AddTriangle(4, 1, 12+3*segment-1);

            // 7,i, i+1
            // 7 12+3d, 2
            // 7, 6, 12+4d-1
            for (int i = 12+3*segment; i < 12+4*segment-1; i++)
            {
                // Fan around center 7, closed by vertex 2 to the right and vertex 6 above.
                vh.AddTriangle(7, i, i+1);
            }
            vh.AddTriangle(7, 2, 12+3*segment);
            vh.AddTriangle(7, 6, 12+4*segment-1);

        }

    }
}
