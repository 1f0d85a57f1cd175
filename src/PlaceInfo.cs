/*
 * Drives a scrolling minimap. Create builds a cropped background with one marker per Place and a
 * player marker. Each frame, Update maps world x and z into map pixels and shifts the crop so the
 * player stays at a fixed spot. It then repositions every place marker. placeList and listPlace
 * are kept parallel by index, and Create must run before AddPlace or RemovePlace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Place
{
	public Texture texture;
	public Rect rect;
	public string objectName;
	
	public Place(Texture t, Rect r, string name)
	{
		texture = t;
		rect = r;
		objectName = name;
	}
}

public class Minimap : MonoBehaviour
{
	public Rect rect;
	public Rect rtCrop;
	public Texture txBGMinimap;
	public Texture txAcc;
	public Texture txQuest;
	
	public List<Place> placeList;
	
	private DFElement eMinimap;
	private DFElement eMyPosition;
	private DFElement eQuestPosition;
	List<DFElement> listPlace;
	
	public DFElement GetElement()
	{
		return eMinimap;
	}
	
	public void AddPosition()
	{
	}
	
	public void Create()
	{
		eMinimap = new DFCropElement(DFGUI.LayOut.LeftTop, rect, rtCrop, txBGMinimap);
		
		listPlace = new List<DFElement>();
		for(int i=0;i<placeList.Count;i++)
		{
			listPlace.Add( eMinimap.Add(new DFElement(DFGUI.LayOut.LeftTop,new Rect(0,0,30,30),placeList[i].texture)) );
		}
		
		eMyPosition = eMinimap.Add(new DFElement(DFGUI.LayOut.LeftTop,new Rect(rect.x+rect.width/2-15,rect.y+rect.height/2-15,30,30),txAcc));			
	}
	
	/// <summary>
	/// World x from -320 to 330 maps left to right across rtCrop.width, and z from 340 down to -340
	/// maps top to bottom, so a larger z is higher on the map. With width 650, x = 5 gives
	/// (5+320)/650*650 = 325, and z = 340 gives y = 0.
	/// </summary>
	Vector2 PositionOnMinimap(Vector3 pos)
	{
		Vector3 leftTopPos = new Vector3(-320f, 0, 340f);
		Vector3 rightBottomPos = new Vector3(330f, 0, -340f);
		
		float width = rtCrop.width;
		float height = rtCrop.height;
		
		float x = ((pos.x-leftTopPos.x) / (rightBottomPos.x-leftTopPos.x)) * width;
		float y = height-((pos.z-rightBottomPos.z) / (leftTopPos.z-rightBottomPos.z)) * height;
		
		return new Vector2(x, y);
	}
	
		
	void Update()
	{		
		GameObject player = GameObject.Find("CliusCar");
				
		if(player==null || eMinimap==null) return;
		
		Transform tr = player.transform;
		Vector3 pos = tr.position;
				
		Vector3 leftTopPos = new Vector3(-320f, 0, 340f);
		Vector3 rightBottomPos = new Vector3(330f, 0, -340f);
		
		float width = rtCrop.width;
		float height = rtCrop.height;

		// x and y equal half the size difference minus the player's map position, so adding v to
		// them below puts the player marker at a constant place while the map moves under it.
		float x = -rect.width/2+(width/2) - ((pos.x-leftTopPos.x) / (rightBottomPos.x-leftTopPos.x)) * width;
		float y = -rect.height/2+(height/2) - (height-((pos.z-rightBottomPos.z) / (leftTopPos.z-rightBottomPos.z)) * height);
		
				
		DFCropElement cropElement=(DFCropElement)eMinimap;
		cropElement.ChangeCropRect(new Rect(x,y,rtCrop.width,rtCrop.height));
		
		eMyPosition.SetAngle(tr.rotation.eulerAngles.y);
		
		Vector2 v = PositionOnMinimap(pos);
		eMyPosition.SetRect(new Rect(x + v.x - 15, y + v.y - 15, 30, 30));
				
		for(int i=0;i<placeList.Count;i++)
		{
			Vector2 v1 = PositionOnMinimap(GameObject.Find(placeList[i].objectName).transform.position);
			// Only the width and height of Place.rect are used, to center the marker on the
			// place's map point.
			listPlace[i].SetRect( new Rect(v1.x + x - placeList[i].rect.width/2, v1.y + y - placeList[i].rect.height/2,placeList[i].rect.width, placeList[i].rect.height) );
		}
	}
	
	public int AddPlace(Vector2 pos, string name)
	{		
		listPlace.Add( eMinimap.Add(new DFElement(DFGUI.LayOut.LeftTop,new Rect(0,0,30,30),txQuest)) );
		placeList.Add( new Place(txQuest, new Rect(0,0,30,30),name) );
		
		return listPlace.Count;
	}
	
	public void RemovePlace(string name)
	{
		foreach(Place p in placeList)
		{
			if(p.objectName == name)
			{
				// The loop breaks right after removing because continuing a foreach over a changed
				// List throws.
				int i = placeList.IndexOf(p);
				listPlace[i].Show(false);
				listPlace.RemoveAt(i);
				placeList.Remove(p);
				break;
			}
		}
	}

}
