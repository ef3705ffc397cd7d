/*
 * Shows and hides the indicator objects for potted balls: six menu slots (ballmenumes1–6) and one
 * ballmes object per ball id 1–7 and 9–15. OnEnable records each slot's local position into
 * posvec1–6 and then deactivates every slot and ball object. setBallPos moves a ball's object onto
 * a recorded slot position, and the visibility methods turn slots and balls on or off by number.
 * Calling the static setrestart makes the next Update hide everything again.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineVirUserMessageManager : MonoBehaviour {

	public GameObject ballmenumes1;
	public GameObject ballmenumes2;
	public GameObject ballmenumes3;
	public GameObject ballmenumes4;
	public GameObject ballmenumes5;
	public GameObject ballmenumes6;
	public GameObject ballmes1;
	public GameObject ballmes2;
	public GameObject ballmes3;
	public GameObject ballmes4;
	public GameObject ballmes5;
	public GameObject ballmes6;
	public GameObject ballmes7;
	public GameObject ballmes9;
	public GameObject ballmes10;
	public GameObject ballmes11;
	public GameObject ballmes12;
	public GameObject ballmes13;
	public GameObject ballmes14;
	public GameObject ballmes15;
	/// <summary>
	/// Filled by OnEnable before the slots are deactivated; setPos copies these onto ball objects
	/// as localPosition.
	/// </summary>
	public Vector3 posvec1;
	public Vector3 posvec2;
	public Vector3 posvec3;
	public Vector3 posvec4;
	public Vector3 posvec5;
	public Vector3 posvec6;
	/// <summary>
	/// setoldball stores the caller's array reference here, so later changes the caller makes to
	/// that array show through this field.
	/// </summary>
	public int[] pottedball;
	public int maxpottedball;
	public Vector3 hidepos = new Vector3(10,10,10);
	/// <summary>
	/// Static, so setrestart needs no instance; the flag is shared by all instances and cleared by
	/// the first reStart that runs.
	/// </summary>
	public static bool isrestart;
	
	void OnEnable ()
	{
		// Positions are read while the slots are still in their scene layout, before the loop
		// below hides them.
		posvec1 = ballmenumes1.transform.localPosition;
		posvec2 = ballmenumes2.transform.localPosition;
		posvec3 = ballmenumes3.transform.localPosition;
		posvec4 = ballmenumes4.transform.localPosition;
		posvec5 = ballmenumes5.transform.localPosition;
		posvec6 = ballmenumes6.transform.localPosition;

        for (int q = 0; q < 6; q++)
        {
            setBallMenuInvisible(q + 1);
        }
        // Ids 1 to 15 with 8 skipped match the ballmes fields; setInvisible would also ignore 8 on
        // its own.
        for (int q = 1; q < 16; q++)
        {
            if (q!= 8)
            {
                setInvisible(q);
            }
        }
		isrestart = false;
	}

	public static void setrestart()
	{
		isrestart = true;
	}
	/// <summary>
	/// Hides the same objects as OnEnable but keeps the slot positions recorded at enable time.
	/// </summary>
	void reStart()
	{
		for (int q = 0; q < 6; q++)
		{
			setBallMenuInvisible(q+1);
		}
		for (int q = 1; q < 16; q++)
		{
			if (q != 8)
			{
				setInvisible(q);
			}
		}

		isrestart = false;
	}
	/// <summary>
	/// The flag is only checked here, once per frame, so a setrestart call takes effect on the next
	/// Update.
	/// </summary>
	void Update()
	{
		if(isrestart)
		{
			reStart();
		}
	}
	public void setoldball(int[] pottedball,int maxpottedball)
	{
		this.pottedball = pottedball;
		this.maxpottedball = maxpottedball;
	}
	/// <summary>
	/// Copies slot i's recorded position onto ball, e.g. setPos(ballmes3, 2) puts ball 3 at
	/// posvec2; an i outside 1–6 leaves ball where it is.
	/// </summary>
	public void setPos(GameObject ball, int i)
	{
		
		if(i==1)
		{
			ball.transform.localPosition = posvec1;
		}
		if(i==2)
		{
			ball.transform.localPosition = posvec2;
		}
		if(i==3)
		{
			ball.transform.localPosition = posvec3;
		}
		if(i==4)
		{
			ball.transform.localPosition = posvec4;
		}
		if(i==5)
		{
			ball.transform.localPosition = posvec5;
		}
		if(i==6)
		{
			ball.transform.localPosition = posvec6;
		}
	}
	/// <summary>
	/// Maps a ball id to its ballmes object and forwards to setPos; ids 0, 8 and above 15 match no
	/// branch and change nothing.
	/// </summary>
	public void setBallPos(int ballid, int i)
	{
		if(ballid==1)
		{
			setPos(ballmes1,i);
		}
		if(ballid==2)
		{
			setPos(ballmes2,i);
		}
		if(ballid==3)
		{
			setPos(ballmes3,i);
		}
		if(ballid==4)
		{
			setPos(ballmes4,i);
		}
		if(ballid==5)
		{
			setPos(ballmes5,i);
		}
		if(ballid==6)
		{
			setPos(ballmes6,i);
		}
		if(ballid==7)
		{
			setPos(ballmes7,i);
		}
		if(ballid==9)
		{
			setPos(ballmes9,i);
		}
		if(ballid==10)
		{
			setPos(ballmes10,i);
		}
		if(ballid==11)
		{
			setPos(ballmes11,i);
		}
		if(ballid==12)
		{
			setPos(ballmes12,i);
		}
		if(ballid==13)
		{
			setPos(ballmes13,i);
		}
		if(ballid==14)
		{
			setPos(ballmes14,i);
		}
		if(ballid==15)
		{
			setPos(ballmes15,i);
		}
	}
	
	/// <summary>
	/// Each toggle method checks every branch, but the tests are exclusive, so at most one object
	/// changes; numbers outside 1–6 do nothing here.
	/// </summary>
	public void setBallMenuVisible(int i)
	{
		if(i==1)
		{
			ballmenumes1.SetActive(true);
		}
		if(i==2)
		{
			ballmenumes2.SetActive(true);
		}
		if(i==3)
		{
			ballmenumes3.SetActive(true);
		}
		if(i==4)
		{
			ballmenumes4.SetActive(true);
		}
		if(i==5)
		{
			ballmenumes5.SetActive(true);
		}
		if(i==6)
		{
			ballmenumes6.SetActive(true);
		}
	}
	public void setBallMenuInvisible(int i)
	{
		if(i==1)
		{
			ballmenumes1.SetActive(false);
		}
		if(i==2)
		{
			ballmenumes2.SetActive(false);
		}
		if(i==3)
		{
			ballmenumes3.SetActive(false);
		}
		if(i==4)
		{
			ballmenumes4.SetActive(false);
		}
		if(i==5)
		{
			ballmenumes5.SetActive(false);
		}
		if(i==6)
		{
			ballmenumes6.SetActive(false);
		}
	}
	/// <summary>
	/// Activates the ballmes object for id i; as in setInvisible, 8 and out-of-range ids fall
	/// through every test.
	/// </summary>
	public void setVisible(int i)
	{
		if(i==1)
		{
			ballmes1.SetActive(true);
		}
		if(i==2)
		{
			ballmes2.SetActive(true);
		}
		if(i==3)
		{
			ballmes3.SetActive(true);
		}
		if(i==4)
		{
			ballmes4.SetActive(true);
		}
		if(i==5)
		{
			ballmes5.SetActive(true);
		}
		if(i==6)
		{
			ballmes6.SetActive(true);
		}
		if(i==7)
		{
			ballmes7.SetActive(true);
		}
		if(i==9)
		{
			ballmes9.SetActive(true);
		}
		if(i==10)
		{
			ballmes10.SetActive(true);
		}
		if(i==11)
		{
			ballmes11.SetActive(true);
		}
		if(i==12)
		{
			ballmes12.SetActive(true);
		}
		if(i==13)
		{
			ballmes13.SetActive(true);
		}
		if(i==14)
		{
			ballmes14.SetActive(true);
		}
		if(i==15)
		{
			ballmes15.SetActive(true);
		}
	}
	public void setInvisible(int i)
	{
		if(i==1)
		{
			ballmes1.SetActive(false);
		}
		if(i==2)
		{
			ballmes2.SetActive(false);
		}
		if(i==3)
		{
			ballmes3.SetActive(false);
		}
		if(i==4)
		{
			ballmes4.SetActive(false);
		}
		if(i==5)
		{
			ballmes5.SetActive(false);
		}
		if(i==6)
		{
			ballmes6.SetActive(false);
		}
		if(i==7)
		{
			ballmes7.SetActive(false);
		}
		if(i==9)
		{
			ballmes9.SetActive(false);
		}
		if(i==10)
		{
			ballmes10.SetActive(false);
		}
		if(i==11)
		{
			ballmes11.SetActive(false);
		}
		if(i==12)
		{
			ballmes12.SetActive(false);
		}
		if(i==13)
		{
			ballmes13.SetActive(false);
		}
		if(i==14)
		{
			ballmes14.SetActive(false);
		}
		if(i==15)
		{
			ballmes15.SetActive(false);
		}
	}
}
