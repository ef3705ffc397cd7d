/*
 * Shows, hides and places two numbered groups of scene objects: six ballmenumes objects and
 * fourteen ballmes objects numbered 1 to 15 with no 8. OnEnable records the local positions of the
 * six ballmenumes objects as slots, then hides both groups. setBallPos later moves a ballmes
 * object onto one of those slots. Any code can call the static setrestart, and the next Update of
 * an enabled instance repeats the hiding and clears the flag.
 */
using UnityEngine;
using AssemblyCSharp;
public class MessageManager : MonoBehaviour {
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
	public Vector3 posvec1;
	public Vector3 posvec2;
	public Vector3 posvec3;
	public Vector3 posvec4;
	public Vector3 posvec5;
	public Vector3 posvec6;
	public Vector3 hidepos=new Vector3(10.0F,10.0F,10.0F);
	/// <summary>
	/// Set by setoldball to the array it is given; the field holds the same array reference, not a
	/// copy.
	/// </summary>
	public int[] pottedball;
	public int maxpottedball;
	/// <summary>
	/// Static, so every instance shares it; the first instance whose Update sees it true runs
	/// reStart and clears it for all of them.
	/// </summary>
	public static bool isrestart;
	void OnEnable () {
	
		// Slot positions are read while the objects are still in place, so setPos uses where the
		// six ballmenumes objects sit at enable time; any values set in the Inspector are
		// overwritten here.
		posvec1 = ballmenumes1.transform.localPosition;
		posvec2 = ballmenumes2.transform.localPosition;

		posvec3 = ballmenumes3.transform.localPosition;

		posvec4 = ballmenumes4.transform.localPosition;

		posvec5 = ballmenumes5.transform.localPosition;

		posvec6 = ballmenumes6.transform.localPosition;
		// The loop passes 1 to 6, the numbers setBallMenuInvisible accepts.
		for (int i=0; i<6; i++) {
			setBallMenuInvisible(i+1);
				}
		for (int i=1; i<16; i++) {
			// Number 8 is skipped because there is no ballmes8 field; setInvisible would ignore it
			// anyway.
			if(i!=8)
				setInvisible(i);
		}
		isrestart = false;
	}
	public static void setrestart(){
		isrestart = true;
	}
	/// <summary>
	/// Same hiding as OnEnable, but it keeps the slot positions already recorded.
	/// </summary>
	private void reStart() {
		for (int i=0; i<6; i++) {
		setBallMenuInvisible(i+1);
		}
		for (int i=1; i<16; i++) {
			if(i!=8)
				setInvisible(i);
		}
		isrestart = false;
	}
	/// <summary>
	/// Polls the static flag once per frame, so a restart requested between frames takes effect on
	/// the next Update.
	/// </summary>
	void Update () {
		if(isrestart ){
			reStart();
		}
		}

	public void setoldball(int[] pottedball,int maxpottedball){
		this.pottedball = pottedball;
		this.maxpottedball = maxpottedball;
		}
	/// <summary>
	/// Copies slot i (1 to 6) onto the object's local position; any other i leaves it where it is.
	/// For example, setPos(x, 3) puts x at posvec3.
	/// </summary>
	public void setPos(GameObject ball , int i){
		if (i == 1) {
						ball.transform.localPosition = posvec1;
				}
		if (i == 2) {
			ball.transform.localPosition = posvec2;
				}
		if (i == 3) {
			ball.transform.localPosition = posvec3;
				}
		if (i == 4) {
			ball.transform.localPosition = posvec4;
				}
		if (i == 5) {
			ball.transform.localPosition = posvec5;
				}
		if (i == 6) {
			ball.transform.localPosition = posvec6;
				}
						}
/// <summary>
/// Maps ballid to its ballmes object and hands it to setPos; ballid 8 or a value outside 1 to 15
/// does nothing. For example, setBallPos(12, 2) moves ballmes12 to posvec2.
/// </summary>
public void setBallPos(int  ballid , int i){
		if (ballid == 1) {
			setPos(ballmes1, i);
				}
		if (ballid == 2) {
			setPos(ballmes2, i);
				}
		if (ballid == 3) {
			setPos(ballmes3, i);
				}
		if (ballid == 4) {
			setPos(ballmes4, i);
				}
		if (ballid == 5) {
			setPos(ballmes5, i);
				}
		if (ballid == 6) {
			setPos(ballmes6, i);
				}
		if (ballid == 7) {
			setPos(ballmes7, i);
				}
		if (ballid == 9) {
			setPos(ballmes9, i);
				}
		if (ballid == 10) {
			setPos(ballmes10, i);
				}
		if (ballid == 11) {
			setPos(ballmes11, i);
				}
		if (ballid == 12) {
			setPos(ballmes12, i);
				}
		if (ballid == 13) {
			setPos(ballmes13, i);
				}
		if (ballid == 14) {
			setPos(ballmes14, i);
				}
		if (ballid == 15) {
			setPos(ballmes15, i);
				}
						}
	/// <summary>
	/// Numbers outside 1 to 6 are ignored.
	/// </summary>
	public void setBallMenuVisible(int i)
		{
		if (i == 1) {
			ballmenumes1.SetActive(true);
				}
		if (i == 2) {
			ballmenumes2.SetActive(true);
				}
		if (i == 3) {
			ballmenumes3.SetActive(true);
				}
		if (i == 4) {
			ballmenumes4.SetActive(true);
				}
		if (i == 5) {
			ballmenumes5.SetActive(true);
				}
		if (i == 6) {
			ballmenumes6.SetActive(true);
				}
		}
	public void setBallMenuInvisible(int i)
		{
		if (i == 1) {
			ballmenumes1.SetActive(false);
				}
		if (i == 2) {
			ballmenumes2.SetActive(false);
				}
		if (i == 3) {
			ballmenumes3.SetActive(false);
				}
		if (i == 4) {
			ballmenumes4.SetActive(false);
				}
		if (i == 5) {
			ballmenumes5.SetActive(false);
				}
		if (i == 6) {
			ballmenumes6.SetActive(false);
				}
		}
	/// <summary>
	/// Accepts 1 to 7 and 9 to 15; any other value, including 8, changes nothing.
	/// </summary>
	public void setVisible(int i)
	{
		if (i == 1) {
			ballmes1.SetActive(true);
				}
		if (i == 2) {
			ballmes2.SetActive(true);
				}
		if (i == 3) {
			ballmes3.SetActive(true);
				}
		if (i == 4) {
			ballmes4.SetActive(true);
				}
		if (i == 5) {
			ballmes5.SetActive(true);
				}
		if (i == 6) {
			ballmes6.SetActive(true);
				}
		if (i == 7) {
			ballmes7.SetActive(true);
				}
		if (i == 9) {
			ballmes9.SetActive(true);
				}
		if (i == 10) {
			ballmes10.SetActive(true);
				}
		if (i == 11) {
			ballmes11.SetActive(true);
				}
		if (i == 12) {
			ballmes12.SetActive(true);
				}
		if (i == 13) {
			ballmes13.SetActive(true);
				}
		if (i == 14) {
			ballmes14.SetActive(true);
				}
		if (i == 15) {
			ballmes15.SetActive(true);
				}
		}
	/// <summary>
	/// Mirror of setVisible, accepting the same numbers.
	/// </summary>
	public void setInvisible(int i ){
		if (i == 1) {
			ballmes1.SetActive(false);
				}
		if (i == 2) {
			ballmes2.SetActive(false);
				}
		if (i == 3) {
			ballmes3.SetActive(false);
				}
		if (i == 4) {
			ballmes4.SetActive(false);
				}
		if (i == 5) {
			ballmes5.SetActive(false);
				}
		if (i == 6) {
			ballmes6.SetActive(false);
				}
		if (i == 7) {
			ballmes7.SetActive(false);
				}
		if (i == 9) {
			ballmes9.SetActive(false);
				}
		if (i == 10) {
			ballmes10.SetActive(false);
				}
		if (i == 11) {
			ballmes11.SetActive(false);
				}
		if (i == 12) {
			ballmes12.SetActive(false);
				}
		if (i == 13) {
			ballmes13.SetActive(false);
				}
		if (i == 14) {
			ballmes14.SetActive(false);
				}
		if (i == 15) {
			ballmes15.SetActive(false);
				}

	}
		
}
