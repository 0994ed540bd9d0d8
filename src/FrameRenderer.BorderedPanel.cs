public partial class FrameRenderer
{
    public void DrawPanel(CustomGuiRenderer renderer, int PositionX, int PositionY,int width, int height, sbyte style)
    {
        // Flat look: fills the whole area with base colour 10 and draws no border sprites.
        renderer.SetBaseColor(10);
        renderer.FillRectangle(PositionX,PositionY,width ,height);
    }
    /// <summary>
    /// Draws two nested sprite frames, then a light outline inside them, and for variant 0 a
    /// centred ornament above the top edge. The variant picks the outer top-edge sprites and
    /// spacing, and variant 2 also lowers the inner frame.
    /// </summary>
    public static void DrawBorderedPanel(CustomGuiRenderer renderer,int PositionX, int PositionY,int width, int height,int variant)
    {
        // Without loaded sprites, falls back to DrawPanelFrame2 on the area shrunk by 16 on every
        // side.
        if(BodySprites == null){
            DrawPanelFrame2(renderer,PositionX+16,PositionY+16,width-32,
                        height-32,variant);
            return;
        }
        // a is the base sprite index of the frame being drawn (0 outer, 8 inner). b shifts only
        // the outer top row to another sprite set. f is the top-edge step, and g is the distance
        // of its last piece from the right edge.
        int a = 0;
        int b = 0;
        int f= 36;
        int g = 72;
        switch(variant){
            case 1:
                b = 22;f = 32;g = 68;break;
            case 2:
                b = 19;f = 32;g = 68;break;
        }
        int r = PositionX;
        int x = PositionY;
        int y = height;
        int s = width;

        renderer.DrawSpriteScaled(BodySprites[a+b], r,x ,0);
        renderer.DrawSpriteScaled(BodySprites[2+a+b], r+s-36,x ,0);
        // Pieces are tiled from just past the left corner, and the final piece is pinned against
        // the right corner so the gap always closes. For example, width 200 with f 36 gives j 4:
        // pieces at offsets 36, 72, 108 and 144, plus a closing one at 128.
        int j = (s-73)/f + 1;
        int i;
        for(i = 0; i <= j; i++)
        {
            if(i==j)
            {
                renderer.DrawSpriteScaled(BodySprites[1+a+b], r+s-g, x, 0);
            }
            else
            {
                renderer.DrawSpriteScaled(BodySprites[1+a+b], r+f+i*f,x, 0);
            }
        }
        // The bottom edge always uses step 36 and sprite 7 plus a, whatever the variant.
        j = (s-73)/36 + 1;
        for(i = 0; i < j; i++)
        {
            if(i==j-1)
            {
                renderer.DrawSpriteScaled(BodySprites[7+a], r+s-72, x+y-38, 0);
            }
            else
            {
                renderer.DrawSpriteScaled(BodySprites[7+a], r+36+i*36, x+y-38, 0);
            }
        }
        // Side pieces step 38 pixels and sit 4 pixels in from each edge. The last one is pinned
        // just above the bottom corners.
        int k = (y-36-39)/38+1;
        for(i = 0; i< k; i++)
        {
            if(i==k-1)
            {
                renderer.DrawSpriteScaled(BodySprites[3+a], r+4, x+y-76, 0);
                renderer.DrawSpriteScaled(BodySprites[5+a], r+s-4-36, x+y-76, 0);
            }
            else
            {
                renderer.DrawSpriteScaled(BodySprites[3+a], r+4, x+36+i*38, 0);
                renderer.DrawSpriteScaled(BodySprites[5+a], r+s-4-36, x+36+i*38, 0);
            }
        }
        renderer.DrawSpriteScaled(BodySprites[4+a], r+4, x+y-38, 0);
        renderer.DrawSpriteScaled(BodySprites[6+a], r+s-36-4, x+y-38, 0);
        // This second pass draws the inner frame from sprites 8 to 15 with a step of 36. It is
        // inset 12 horizontally and 22 from the top, or 26 for variant 2.
        a = 8;
        r = PositionX+12;
        x = PositionY+22;
        if(variant==2)
        {
            x = PositionY+26;
        }
        y = height-30;
        s = width-24;
        renderer.DrawSpriteScaled(BodySprites[a], r,x ,0);
        renderer.DrawSpriteScaled(BodySprites[2+a], r+s-36,x ,0);
        j = (s-73)/36+1;
        for(i = 0;i<j;i++)
        {
            if(i==j-1)
            {
                renderer.DrawSpriteScaled(BodySprites[1+a], r+s-72,x ,0);
                renderer.DrawSpriteScaled(BodySprites[7+a], r+s-72, x+y-36, 0);
            }
            else
            {
                renderer.DrawSpriteScaled(BodySprites[1+a], r+36+i*36,x , 0);
                renderer.DrawSpriteScaled(BodySprites[7+a], r+36+i*36, x+y-36,0);
            }
        }
        k = (y-36-37)/36+1;
        for(i = 0; i< k; i++)
        {
            if(i==k-1)
            {
                renderer.DrawSpriteScaled(BodySprites[3+a], r,x+y-72 ,0);
                renderer.DrawSpriteScaled(BodySprites[5+a],r+s-36 , x+y-72,0);
            }
            else
            {
                renderer.DrawSpriteScaled(BodySprites[3+a],r ,x+36+i*36 ,0);
                renderer.DrawSpriteScaled(BodySprites[5+a], r+s-36, x+36+i*36, 0);
            }
        }
        renderer.DrawSpriteScaled(BodySprites[4+a], r, x+y-36, 0);
        renderer.DrawSpriteScaled(BodySprites[6+a],r+s-36 , x+y-36,0);

        // Draws a light outline around the content area, 35 pixels inside the inner frame.
        renderer.SetColorFromInt(0xf7e7c6);
        renderer.DrawRect(r+35, x+35, s-70, y-70);
        if(variant==0)
        {
            // The ornament is centred on the panel and drawn 24 pixels above the top: a left cap
            // at centre minus 84, five middle pieces 24 apart, and a right cap at centre plus 60.
            renderer.DrawSpriteScaled(BodySprites[16],PositionX+width/2 -84,PositionY-24, 0);
            renderer.DrawSpriteScaled(BodySprites[18],PositionX+width/2+84-24,PositionY-24, 0);
            for(int rz = 0; rz<5; rz++)
            {
                renderer.DrawSpriteScaled(BodySprites[17],PositionX+width/2 -84+24+rz*24,PositionY-24, 0);
            }
        }
    }
}
