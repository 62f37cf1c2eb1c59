/*
 * Represents one board piece. It stores its grid cell and kind, and runs its own iTween move,
 * punch and scale animations, with callbacks sent to an object the caller supplies. It also scans
 * an int grid for runs of three or more equal kinds. Pointer presses and drag-overs write the
 * touch point and the start and end cells into the SanXiaoController found in Start, but only
 * while that controller's busy flags are clear.
 */
using UnityEngine;
using System.Collections;

public class Candy : MonoBehaviour
{
	public CandyType type;
	Texture2D tex;
	GameCtrl gameCtrl;
	[HideInInspector]public int row;
	[HideInInspector]public int column;
	GameObject skillObject;
	SanXiaoController controller;
	
    /// <summary>
    /// Screen size and the derived scale; targetScale multiplies the piece's 0.9 base scale in show
    /// and initializeTween.
    /// </summary>
    float sw;
	float sh;
	float targetScale;
	float currentWidth;
	
	void Awake()
	{
		sw = Screen.width;
		sh = Screen.height;
		// This is the width of a 1136-tall reference frame at the current aspect ratio, divided by
		// 640. A 640x1136 screen gives currentWidth 640 and targetScale 1, and a wider aspect
		// gives more than 1.
		currentWidth = 1136 * sw / sh;
		targetScale = currentWidth / 640;
		
	}
	
	void Start () 
	{
		// Looked up by tag once; OnPress and OnDragOver read controller, so they rely on Start
		// having run and on an object tagged chessBoard carrying SanXiaoController.
		controller = GameObject.FindGameObjectWithTag("chessBoard").GetComponent<SanXiaoController>();

	}
	
	void initialize()
	{
	}
	
	/// <summary>
	/// Parks the piece at a fixed world point rather than deactivating it, so the object stays
	/// active with its components.
	/// </summary>
	public void hide()
	{
		transform.position = new Vector3(100,100,0);
	
	}
	
	void Update () 
	{
	}
	
	
	/// <summary>
	/// Moves to targetPos in SwapSpeed seconds; when the move ends, iTween sends the oncomplete
	/// message by name to oncompletetarget.
	/// </summary>
	public void swapTo(Vector3 targetPos,float SwapSpeed,string oncomplete,GameObject oncompletetarget){
        iTween.MoveTo(gameObject,
	             iTween.Hash("position",targetPos,"time",SwapSpeed,"easetype", "easeInQuad","oncomplete",oncomplete, "oncompletetarget", oncompletetarget)
				 );
	}
	
	/// <summary>
	/// Same fall move, but index goes to the completion message so the receiver can tell which
	/// piece finished.
	/// </summary>
	public void fallingTo(Vector3 targetPos,float FallingSpeed,string oncomplete,GameObject oncompletetarget,int index){
		iTween.MoveTo(gameObject,
				iTween.Hash("time",FallingSpeed,"position",targetPos,"easetype", "easeInSine","oncomplete",oncomplete, "oncompletetarget", oncompletetarget, "oncompleteparams", index)
					);
	}
	
	/// <summary>
	/// The update message gets this piece's (column, row) as captured when the tween starts, so
	/// later changes to row or column do not reach it.
	/// </summary>
	public void fallingTo(Vector3 targetPos,float FallingSpeed,string oncomplete,GameObject oncompletetarget,int index,string onupdate,GameObject onupdatetarget){
		iTween.MoveTo(gameObject,
				iTween.Hash("time",FallingSpeed,"position",targetPos,"easetype", "easeInSine","oncomplete",oncomplete, "oncompletetarget", oncompletetarget, "oncompleteparams", index, 
				            "onupdate",onupdate,"onupdatetarget",onupdatetarget,"onupdateparams",new Vector2(column, row))
					);
	}

	public void fallingShark(Vector3 amount,float sharkeTime){
		iTween.PunchPosition(gameObject,
					        iTween.Hash("time",sharkeTime,"amount",amount)
					        );
	}
	
	/// <summary>
	/// Punches the scale by 1.2 on x and y and lets it return; each update message gets this
	/// piece's (column, row).
	/// </summary>
	public void remindTween(float time,string onupdate,GameObject onupdatetarget){
		iTween.PunchScale(gameObject,
				         iTween.Hash("time",time,"x",1.2,"y",1.2,
					             "onupdate",onupdate,"onupdatetarget",onupdatetarget,"onupdateparams",new Vector2(column, row))
					
					); 
	}
	
	/// <summary>
	/// Ends at the same 0.9 * targetScale size that show sets directly.
	/// </summary>
	public void initializeTween(float time){
		iTween.ScaleTo(gameObject,
			           iTween.Hash("time",time,"x", 0.9f * targetScale,"y", 0.9f * targetScale)
			           );
	}
	
	/// <summary>
	/// ScaleFrom starts the piece at zero size and grows it back to its current scale.
	/// </summary>
	public void reCreatTween(float time){
		  iTween.ScaleFrom(gameObject,
			       iTween.Hash("time",time,"x",0,"y",0)
			       );
	}
	
	
	
	/// <summary>
	/// Tests for a match through (x, y) along the second grid index. Each entry is a string
	/// "x,y:kind": the start cell first, then equal cells below it nearest-first, then equal cells
	/// above. Example: candyKind[2,0..3] = 5,5,5,1 with y = 1 gives "2,1:5", "2,0:5", "2,2:5".
	/// </summary>
	public ArrayList firstRecordCanDispelCandyColumn(int x,int y,int[,] candyKind,int maxcolumn,int maxrow){


		ArrayList list=new ArrayList();
		
		ArrayList item = new ArrayList();
		
		// A string plus a char plus strings concatenates, so x=2, y=1, kind 5 yields "2,1:5".
		item.Add(x.ToString()+','+y.ToString()+":"+candyKind[x,y].ToString());
		int IdenticalNum=0;
		// Each direction stops at the first differing kind, so only the contiguous run counts.
		for(int c=y-1;c>=0;c--)
		{
		if(candyKind[x,c] == candyKind[x,y])
				{
					IdenticalNum++;
					
					item.Add(x.ToString()+','+c.ToString()+":"+candyKind[x,c].ToString());
				}
				else{
					break;
				}
		}
		
		
		for(int c=y+1;c<maxrow;c++)
		{
		if(candyKind[x,c] == candyKind[x,y])
				{
					IdenticalNum++;
					
					item.Add(x.ToString()+','+c.ToString()+":"+candyKind[x,c].ToString());
				}
				else{
					break;
				}
		}
		
		// Fewer than two equal neighbours means no three-in-a-line, so the result comes back
		// empty.
		if(IdenticalNum < 2)
		{
			item.Clear();
		}


		if(item.Count > 0)
		{
			for(int c=0;c<item.Count;c++)
			{
				 list.Add(item[c].ToString());
			}
		}
		
		return list;
	}

	/// <summary>
	/// Same match test along the first index, bounded by maxcolumn; entries keep the "x,y:kind"
	/// format with x varying.
	/// </summary>
	public ArrayList firstRecordCanDispelCandyRow(int x,int y,int[,] candyKind,int maxcolumn,int maxrow)
	{
		ArrayList list=new ArrayList();
		ArrayList item=new ArrayList();
		
		 item.Add(x.ToString()+','+y.ToString()+":"+candyKind[x,y].ToString());
		int IdenticalNum=0;

		for(int c=x-1;c>=0;c--)
		{
			if(candyKind[c,y] == candyKind[x,y])
				{
					IdenticalNum++;
					
					item.Add(c.ToString()+','+y.ToString()+":"+candyKind[c,y].ToString());
				}
				else{
					break;
				}
		}
		
		
		for(int c=x+1;c<maxcolumn;c++)
		{
		if(candyKind[c,y] == candyKind[x,y])
				{
					IdenticalNum++;
					
					item.Add(c.ToString()+','+y.ToString()+":"+candyKind[c,y].ToString());
				}
				else{
					break;
				}
		}
		
		if(IdenticalNum < 2)
		{
			item.Clear();
		}
		

		if(item.Count > 0)
		{
			for(int c=0;c<item.Count;c++)
			{
				 list.Add(item[c].ToString());
			}
		}
		
		return list;
	}
	
		/// <summary>
		/// The argument order is column then row. dunPer and xuePer apply only to the dun and xue
		/// types, whose child named slider shows that fraction.
		/// </summary>
		public void show(int column,int row,int type,float width,float height,float dunPer,float xuePer){
		this.type = (CandyType)type;
		
		
		
		if(this.type == CandyType.dun)
		{
			transform.FindChild("slider").GetComponent<UISlider>().value = dunPer;
		}
		else if (this.type == CandyType.xue)
		{
		    transform.FindChild("slider").GetComponent<UISlider>().value = xuePer;
		}
		
		
		gameObject.transform.localScale = new Vector3(0.9f * targetScale,0.9f * targetScale,0.9f * targetScale);
		
		this.row = row ;
		this.column = column;
		initialize();
	}
	
	/// <summary>
	/// Starts a drag: both positions take this piece's cell, so a press with no drag holds equal
	/// start and end cells. It is ignored while pieces move or regenerate, while qipanEnable is
	/// set, or while a press is already recorded.
	/// </summary>
	void OnPress()
	{
		if(!controller.candyismoving && !controller.candyIsRecreating && !controller.qipanEnable && !controller.mouseonclick)
		{
			controller.touchpoint1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			controller.position1 = controller.arrayToLocation(column,row);
			controller.position2 = controller.arrayToLocation(column,row);
			
			controller.mouseonclick = true;
		}
	}
	
	void OnDragOver()
	{
		// Only while a press is recorded: the cell under the pointer becomes the end cell,
		// replacing any earlier one.
		if(!controller.candyismoving && !controller.candyIsRecreating && !controller.qipanEnable && controller.mouseonclick)
		{
			controller.position2 = controller.arrayToLocation(column,row);
		}
		
		
	}
	
}
