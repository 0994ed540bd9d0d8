/*
 * Game item that draws a status over the base overlay, appends request text to its lines as
 * descriptors, and loads its thumbnail from the quest item image path.
 */
using System;
using UnityEngine;

public class ScriptCommand : GameItem {
    public ScriptCommand(sbyte kind, short itemId2, string itemName) : base(kind, itemId2, itemId2, itemName, 0) {
        OGHHILJAKOD = 2;
        Rarity = 1;
        DisplayName = itemName;
    }
    public override void DrawOverlay(CustomGuiRenderer renderer, int x, int y, int count) {
        base.DrawOverlay (renderer, x, y, count);
        DrawStatus (renderer,x,y,count);
    }
    public override void EnqueueRequest( string requestText, sbyte quality, sbyte priority){ 
        Lines.AppendItem(new ItemDescriptor(-1,0,requestText,quality,priority));
    }
    public override SeriesAverager GetThumbnail(){
        SeriesAverager thumbnail=null;
        // Any exception from loading is swallowed, so callers get null instead of an exception.
        try{
            thumbnail = ImageResources.LoadImageById(ImageId,ImageResources.QuestItemPath,6000);
        }catch(Exception){
            
        }
        return thumbnail;
    }
}
