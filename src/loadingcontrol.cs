/*
 * Animates a "Loading" label by adding zero to three dots, moving one step each time more than 0.4
 * seconds have passed.
 */
using UnityEngine;

public class loadingcontrol : MonoBehaviour
{
    public UILabel tvname;
    private float last_update;
    private int numupdate;

    private void Start()
    {
        // The value -1 marks "not yet updated", so the first Update changes the text right away.
        this.last_update = -1f;
        this.numupdate = 0;
    }

    private void Update()
    {
        if (this.last_update == -1f || Time.time - this.last_update > 0.4f)
        {
            this.last_update = Time.time;
            // The count cycles 0→1→2→3→0. Because the first tick raises it from 0 to 1, "Loading."
            // is the first text shown.
            if (this.numupdate < 3)
            {
                ++this.numupdate;
            }
            else
            {
                this.numupdate = 0;
            }
            if (this.numupdate == 0)
            {
                this.tvname.text = "Loading";
            }
            else if (this.numupdate == 1)
            {
                this.tvname.text = "Loading.";
            }
            else if (this.numupdate == 2)
            {
                this.tvname.text = "Loading..";
            }
            else if (this.numupdate == 3)
            {
                this.tvname.text = "Loading...";
            }
        }
    }
}
