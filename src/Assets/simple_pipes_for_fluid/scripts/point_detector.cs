/*
 * Snaps the pipe that owns this end point onto another pipe when the end enters a point collider,
 * and undoes the link when the end leaves a "Finish" end. OnTriggerEnter records the touched
 * point's name. snap_on maps that name to a pipe object through a fixed switch. Detect_Direction
 * then picks the nearest axis of the offset between the two pipes, moves the own pipe to a local
 * offset chosen from name letters, rescales it and tags both pipes as linked. Game object tags
 * carry the shared state: "Pipe" for a loose pipe, "point" for an open end, "full_pipe" or
 * "full_water" for a linked pipe and "Finish" for an end in use. FixedUpdate, OnTriggerExit,
 * snap_off and short coroutines undo links, and water_det's allow_click is turned off during a
 * snap and turned on again later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The code expects every pipe to hold a point_detector on children 0 and 2 and a center_it on
/// child 1, and expects this component's own transform.parent to be its pipe.
/// </summary>
public class point_detector : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until Detect_Direction runs. After that it holds 0, 1, 2 or 3 for an offset nearest
    /// to up, down, right or left, and it keeps its last value between snaps.
    /// </summary>
    public int direction = -1;
    /// <summary>
    /// Compared squared in Detect_Direction. An offset of (3, 4, 0) has sqrMagnitude 25, which is
    /// not below 5 * 5 = 25, so it does not snap, while (3, 3.9, 0) at 24.21 does.
    /// </summary>
    private float distance = 5.0f; // distance threshold for snapping
    /// <summary>
    /// snap_on does nothing while its loop_move_cycle_of_Pipes_out is true, and OnTriggerExit reads
    /// its Switch_A object.
    /// </summary>
    public Pipe_out p_out;
    /// <summary>
    /// Supplies the name-letter helpers used to pick offsets and scales, the Click object name, and
    /// the allow_click and loading flags.
    /// </summary>
    public Way_manager water_det;
    /// <summary>
    /// Name of the last "point" collider this end entered. snap_on maps it to a pipe name, snap_off
    /// and OnTriggerExit use it to find that point again, and the clearing code sets it to empty.
    /// </summary>
    public string Point_name;
    /// <summary>
    /// Pipe this end is linked to, looked up by name in snap_on. FixedUpdate treats a linked pipe
    /// whose tag has gone back to "Pipe" as a broken link.
    /// </summary>
    public Transform parent;
    /// <summary>
    /// Pipe that owns this point, taken from transform.parent in snap_on. It is the object that is
    /// moved, retagged and rescaled.
    /// </summary>
    public Transform child;
    /// <summary>
    /// Holds a point name copied from Switch_A's end in OnTriggerExit, so that point can be found
    /// and retagged.
    /// </summary>
    public string tag_changer;
    /// <summary>
    /// The own pipe's local position minus the partner's, from the last Detect_Direction call.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Pipe whose end touched an "end" collider. Its tag is checked half a second later.
    /// </summary>
    public Transform water_flow;
    /// <summary>
    /// Pipe whose two end detectors change_trance clears after a short delay.
    /// </summary>
    public Transform trance_pipe;

    /// <summary>
    /// The four in-plane axes searched by getDir. Order matters because on a tie the earlier entry
    /// wins, so a zero offset gives (1, 0, 0).
    /// </summary>
    Vector3[] compass = new Vector3[]{
        new Vector3 (1, 0, 0),
        new Vector3 (-1, 0, 0),
        new Vector3 (0, 1, 0),
        new Vector3 (0, -1, 0)};

    /// <summary>
    /// Leaving a "Finish" end undoes this end's snap. Detect_Direction puts that tag on the ends of
    /// a linked pair. The method then reopens the point that Switch_A's linked end was attached to.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Finish")
        {
            snap_off();
        }

        // A Switch_A named "x" skips the reopening. Child 0 is checked before child 2, so only one
        // of Switch_A's ends is handled: the first that has a linked pipe.
        if (other.tag == "Finish" && p_out.Switch_A.name != "x")
        {

            if (p_out.Switch_A.transform.GetChild(0).GetComponent<point_detector>().parent != null)
            {
                tag_changer = p_out.Switch_A.transform.GetChild(0).GetComponent<point_detector>().Point_name;
                // Reopens the other pipe's point so it can accept a new connection, and returns
                // the object named by water_det.Click to the loose "Pipe" tag.
                GameObject.Find(tag_changer).tag = "point";
                GameObject.Find(water_det.Click).transform.tag = "Pipe";

            }
            else if (p_out.Switch_A.transform.GetChild(2).GetComponent<point_detector>().parent != null)
            {
                // Same as above for Switch_A's end at child index 2, reached only when the child 0
                // end has no linked pipe.
                tag_changer = p_out.Switch_A.transform.GetChild(2).GetComponent<point_detector>().Point_name;
                GameObject.Find(tag_changer).tag = "point";
                GameObject.Find(water_det.Click).transform.tag = "Pipe";
            }

        }





    }
    /// <summary>
    /// Clears the link state on both end detectors of trance_pipe. The wait comes first, so
    /// snap_off can still read these detectors' parent and Point_name before they are emptied;
    /// FixedUpdate calls snap_off right after starting this.
    /// </summary>
    IEnumerator change_trance()
    {
        yield return new WaitForSeconds(.01f);
        trance_pipe.transform.GetChild(0).GetComponent<point_detector>().Point_name = string.Empty;
        trance_pipe.transform.GetChild(0).GetComponent<point_detector>().parent = null;
        trance_pipe.transform.GetChild(0).GetComponent<point_detector>().child = null;
        trance_pipe.transform.GetChild(0).GetComponent<point_detector>().tag_changer = string.Empty;
        trance_pipe.transform.GetChild(2).GetComponent<point_detector>().Point_name = string.Empty;
        trance_pipe.transform.GetChild(2).GetComponent<point_detector>().parent = null;
        trance_pipe.transform.GetChild(2).GetComponent<point_detector>().child = null;
        trance_pipe.transform.GetChild(2).GetComponent<point_detector>().tag_changer = string.Empty;
    }




    /// <summary>
    /// Watches for a broken link. Once the linked pipe's tag is back to "Pipe", this end detaches
    /// its own pipe and wipes the link state on both of the partner pipe's end detectors.
    /// </summary>
    void FixedUpdate()
    {
        if (parent != null && parent.tag == "Pipe")
        {

            // The non-short-circuit | reads both end tags. If either end of the own pipe is an
            // open "point", that pipe's detectors are queued for clearing by change_trance.
            if (child.transform.GetChild(0).tag == "point" | child.transform.GetChild(2).tag == "point")
            {
                trance_pipe = child;
                StartCoroutine(change_trance());
            }
            // Detaches and resets the own pipe while its end detectors still hold their link data;
            // change_trance clears them only after its delay.
            snap_off();

            // Wipes the partner pipe's two end detectors so that pipe is loose too: no point name,
            // no linked pipe, no owner and no stored tag name.
            parent.transform.GetChild(0).GetComponent<point_detector>().Point_name = string.Empty;
            parent.transform.GetChild(0).GetComponent<point_detector>().parent = null;
            parent.transform.GetChild(0).GetComponent<point_detector>().child = null;
            parent.transform.GetChild(0).GetComponent<point_detector>().tag_changer = string.Empty;
            parent.transform.GetChild(2).GetComponent<point_detector>().Point_name = string.Empty;
            parent.transform.GetChild(2).GetComponent<point_detector>().parent = null;
            parent.transform.GetChild(2).GetComponent<point_detector>().child = null;
            parent.transform.GetChild(2).GetComponent<point_detector>().tag_changer = string.Empty;

        }
    }

    /// <summary>
    /// Undoes a snap of the own pipe, and only if it is tagged "full_pipe"; a pipe tagged
    /// "full_water" or already "Pipe" is left as it is. It restores the loose scale, retags the
    /// pipe and both its ends, moves the pipe to a tip position, reopens the partner point and then
    /// unparents it.
    /// </summary>
    public void snap_off()
    {
        if (child != null && child.tag == "full_pipe")

        {
            // Only FixedUpdate starts change_trance; on other paths this just records the pipe.
            if (child.transform.GetChild(0).tag == "point" | child.transform.GetChild(2).tag == "point")
            {
                trance_pipe = child;
            }
            // Undoes the snapped scale set in Detect_Direction. Names starting with 'c' or 's' get
            // their loose size back, and any other name keeps its current scale.
            if (water_det.Ret_first_letter(child.name) == 'c')
            {
                child.transform.localScale = new Vector3(1f, 1f, 0.2f);
            }

            else if (water_det.Ret_first_letter(child.name) == 's')
            {
                child.transform.localScale = new Vector3(1.3f, 1.1f, 0.2f);
            }

            // Back to a loose pipe with both ends open, so the trigger code can accept new links
            // on either end.
            child.tag = "Pipe";
            child.transform.GetChild(0).tag = "point";
            child.transform.GetChild(2).tag = "point";
            // Parents the pipe under the tip_name transform of the center_it on child 1 of the
            // object found by this pipe's name. Zeroing the local position then puts the pipe
            // exactly on that tip in world space.
            child.transform.parent = GameObject.Find(child.name).transform.GetChild(1).GetComponent<center_it>().tip_name.transform;
            child.transform.localPosition = Vector3.zero;

            // Reopens the partner's point, found by the name the linked end stored. Child 0 is
            // tried before child 2, so at most one partner point is retagged.
            if (child.transform.GetChild(0).GetComponent<point_detector>().parent != null)
            {
                GameObject.Find(child.transform.GetChild(0).GetComponent<point_detector>().Point_name).tag = "point";
            }
            else if (child.transform.GetChild(2).GetComponent<point_detector>().parent != null)
            {
                GameObject.Find(child.transform.GetChild(2).GetComponent<point_detector>().Point_name).tag = "point";
            }

            // Setting transform.parent keeps the world position, so the pipe stays at the tip
            // after it is detached.
            child.transform.parent = null;
        }
    }

    /// <summary>
    /// In the first test | binds tighter than &amp;&amp;, so it reads as: the tag is "point" and
    /// the point's pipe is tagged "full_pipe" or "full_water". When the tag matches, both parent
    /// tags are read.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "point" && other.transform.parent.tag == "full_pipe" | other.transform.parent.tag == "full_water")
        {
            Point_name = other.name;
            snap_on();
        }
        if (other.tag == "end")
        {
            // The own pipe is stored and checked half a second later, so the check sees any tag
            // the snap code gave it in the meantime.
            water_flow = transform.parent;
            StartCoroutine(on_water_flow_btn());
        }

    }
    /// <summary>
    /// Makes the "flow_speed" controls usable only when the stored pipe is linked. For "full_pipe"
    /// or "full_water" they are interactable at full opacity; otherwise they are blocked and dimmed
    /// to 0.7.
    /// </summary>
    IEnumerator on_water_flow_btn()
    {
        yield return new WaitForSeconds(0.5f);


        if (water_flow.tag == "full_pipe" | water_flow.tag == "full_water")
        {
            GameObject.Find("flow_speed").GetComponent<CanvasGroup>().interactable = true;
            GameObject.Find("flow_speed").GetComponent<CanvasGroup>().alpha = 1;
        }
        else
        {

            GameObject.Find("flow_speed").GetComponent<CanvasGroup>().interactable = false;
            GameObject.Find("flow_speed").GetComponent<CanvasGroup>().alpha = 0.7f;
        }
    }
    /// <summary>
    /// Skipped entirely while p_out.loop_move_cycle_of_Pipes_out is true. In that case Point_name
    /// has already been set, but child and parent keep their old values.
    /// </summary>
    public void snap_on()
    {
        if (!p_out.loop_move_cycle_of_Pipes_out)
        {
            // The pipe that owns this point becomes the one that will be moved.
            child = transform.parent;


            // Maps each touched point name to the object name of the pipe it belongs to. Both
            // names of a pair, ending in _0 and _2, lead to the same pipe: "m_point_cur_1_2" and
            // "m_point_cur_1_0" both give "cur_1". An unlisted name hits default and leaves parent
            // at its previous value, possibly null.
            switch (Point_name)

            {
                case "m_point_cur_0_2":
                    parent = GameObject.Find("cur").transform;
                    break;

                case "m_point_cur_0_0":
                    parent = GameObject.Find("cur").transform;
                    break;

                case "m_point_cul_0_2":
                    parent = GameObject.Find("cul").transform;
                    break;

                case "m_point_cul_0_0":
                    parent = GameObject.Find("cul").transform;
                    break;

                case "m_point_cld_0_2":
                    parent = GameObject.Find("cld").transform;
                    break;

                case "m_point_cld_0_0":
                    parent = GameObject.Find("cld").transform;
                    break;

                case "m_point_crd_0_2":
                    parent = GameObject.Find("crd").transform;
                    break;

                case "m_point_crd_0_0":
                    parent = GameObject.Find("crd").transform;
                    break;

                case "m_point_v0_2":
                    parent = GameObject.Find("sv").transform;
                    break;

                case "m_point_v0_0":
                    parent = GameObject.Find("sv").transform;
                    break;

                case "m_point_h1_2":
                    parent = GameObject.Find("sh_1").transform;
                    break;

                case "m_point_h1_0":
                    parent = GameObject.Find("sh_1").transform;
                    break;

                case "m_point_cur_1_2":
                    parent = GameObject.Find("cur_1").transform;
                    break;

                case "m_point_cur_1_0":
                    parent = GameObject.Find("cur_1").transform;
                    break;

                case "m_point_cul_1_2":
                    parent = GameObject.Find("cul_1").transform;
                    break;

                case "m_point_cul_1_0":
                    parent = GameObject.Find("cul_1").transform;
                    break;

                case "m_point_cld_1_2":
                    parent = GameObject.Find("cld_1").transform;
                    break;

                case "m_point_cld_1_0":
                    parent = GameObject.Find("cld_1").transform;
                    break;

                case "m_point_crd_1_2":
                    parent = GameObject.Find("crd_1").transform;
                    break;

                case "m_point_crd_1_0":
                    parent = GameObject.Find("crd_1").transform;
                    break;

                case "m_point_v1_2":
                    parent = GameObject.Find("sv_1").transform;
                    break;

                case "m_point_v1_0":
                    parent = GameObject.Find("sv_1").transform;
                    break;

                case "m_point_h2_2":
                    parent = GameObject.Find("sh_2").transform;
                    break;

                case "m_point_h2_0":
                    parent = GameObject.Find("sh_2").transform;
                    break;

                case "m_point_cur_2_2":
                    parent = GameObject.Find("cur_2").transform;
                    break;

                case "m_point_cur_2_0":
                    parent = GameObject.Find("cur_2").transform;
                    break;

                case "m_point_cul_2_2":
                    parent = GameObject.Find("cul_2").transform;
                    break;

                case "m_point_cul_2_0":
                    parent = GameObject.Find("cul_2").transform;
                    break;

                case "m_point_cld_2_2":
                    parent = GameObject.Find("cld_2").transform;
                    break;

                case "m_point_cld_2_0":
                    parent = GameObject.Find("cld_2").transform;
                    break;

                case "m_point_crd_2_2":
                    parent = GameObject.Find("crd_2").transform;
                    break;

                case "m_point_crd_2_0":
                    parent = GameObject.Find("crd_2").transform;
                    break;

                case "m_point_v2_2":
                    parent = GameObject.Find("sv_2").transform;
                    break;

                case "m_point_v2_0":
                    parent = GameObject.Find("sv_2").transform;
                    break;

                case "m_point_h3_0":
                    parent = GameObject.Find("sh_3").transform;
                    break;

                case "m_point_h3_2":
                    parent = GameObject.Find("sh_3").transform;
                    break;

                case "m_point_h4_0":
                    parent = GameObject.Find("sh_4").transform;
                    break;

                case "m_point_h4_2":
                    parent = GameObject.Find("sh_4").transform;
                    break;

                case "m_point_cur_3_2":
                    parent = GameObject.Find("cur_3").transform;
                    break;

                case "m_point_cur_3_0":
                    parent = GameObject.Find("cur_3").transform;
                    break;

                case "m_point_cur_4_2":
                    parent = GameObject.Find("cur_4").transform;
                    break;

                case "m_point_cur_4_0":
                    parent = GameObject.Find("cur_4").transform;
                    break;

                case "m_point_cul_3_2":
                    parent = GameObject.Find("cul_3").transform;
                    break;

                case "m_point_cul_3_0":
                    parent = GameObject.Find("cul_3").transform;
                    break;

                case "m_point_cld_3_2":
                    parent = GameObject.Find("cld_3").transform;
                    break;

                case "m_point_cld_3_0":
                    parent = GameObject.Find("cld_3").transform;
                    break;

                case "m_point_cld_4_2":
                    parent = GameObject.Find("cld_4").transform;
                    break;

                case "m_point_cld_4_0":
                    parent = GameObject.Find("cld_4").transform;
                    break;

                case "m_point_crd_3_2":
                    parent = GameObject.Find("crd_3").transform;
                    break;

                case "m_point_crd_3_0":
                    parent = GameObject.Find("crd_3").transform;
                    break;

                case "m_point_v3_2":
                    parent = GameObject.Find("sv_3").transform;
                    break;

                case "m_point_v3_0":
                    parent = GameObject.Find("sv_3").transform;
                    break;

                case "m_point_h5_0":
                    parent = GameObject.Find("sh_5").transform;
                    break;

                case "m_point_h5_2":
                    parent = GameObject.Find("sh_5").transform;
                    break;

                case "m_point_cul_4_2":
                    parent = GameObject.Find("cul_4").transform;
                    break;

                case "m_point_cul_4_0":
                    parent = GameObject.Find("cul_4").transform;
                    break;

                case "m_point_cul_5_2":
                    parent = GameObject.Find("cul_5").transform;
                    break;

                case "m_point_cul_5_0":
                    parent = GameObject.Find("cul_5").transform;
                    break;

                case "m_point_cld_5_2":
                    parent = GameObject.Find("cld_5").transform;
                    break;

                case "m_point_cld_5_0":
                    parent = GameObject.Find("cld_5").transform;
                    break;

                case "m_point_v5_2":
                    parent = GameObject.Find("sv_5").transform;
                    break;

                case "m_point_v5_0":
                    parent = GameObject.Find("sv_5").transform;
                    break;

                case "m_point_h6_2":
                    parent = GameObject.Find("sh_6").transform;
                    break;

                case "m_point_h6_0":
                    parent = GameObject.Find("sh_6").transform;
                    break;

                case "m_point_cur_6_2":
                    parent = GameObject.Find("cur_6").transform;
                    break;

                case "m_point_cur_6_0":
                    parent = GameObject.Find("cur_6").transform;
                    break;

                case "m_point_cul_6_2":
                    parent = GameObject.Find("cul_6").transform;
                    break;

                case "m_point_cul_6_0":
                    parent = GameObject.Find("cul_6").transform;
                    break;

                case "m_point_cld_6_2":
                    parent = GameObject.Find("cld_6").transform;
                    break;

                case "m_point_cld_6_0":
                    parent = GameObject.Find("cld_6").transform;
                    break;

                case "m_point_crd_6_2":
                    parent = GameObject.Find("crd_6").transform;
                    break;

                case "m_point_crd_6_0":
                    parent = GameObject.Find("crd_6").transform;
                    break;

                default:
                    break;
            }


            // Same precedence as in OnTriggerEnter: parent must be non-null and tagged "full_pipe"
            // or "full_water", so a loose "Pipe" partner never gets a snap.
            if (parent != null && parent.tag == "full_pipe" | parent.tag == "full_water")
            {
                Detect_Direction();
            }
        }
    }


    /// <summary>
    /// Works out which side of the partner the own pipe is on. If it is close enough, the method
    /// moves the pipe into place, rescales it and tags both pipes as linked.
    /// </summary>
    public void Detect_Direction()
    {

        if (child != null && parent != null && parent.tag == "full_pipe" | parent.tag == "full_water")
        {
            // The offset is reduced by getDir to the nearest axis. For example, (0.3, 2, 0) has
            // dot products 0.3, -0.3, 2 and -2 with the compass entries, so it counts as up and
            // direction becomes 0. getDir always returns one of the four entries, so exactly one
            // of these tests matches.
            offset = child.localPosition - parent.localPosition;
            if (getDir(offset) == Vector3.up)
            {
                direction = 0;
            }
            if (getDir(offset) == Vector3.down)
            {
                direction = 1;
            }
            if (getDir(offset) == Vector3.right)
            {
                direction = 2;
            }
            if (getDir(offset) == Vector3.left)
            {
                direction = 3;
            }



            // sqrMagnitude avoids a square root and is compared with distance squared.
            float sqrLen = offset.sqrMagnitude;


            if (sqrLen < distance * distance)
            {
                // Parenting first makes the localPosition values below offsets in the partner's
                // space. Until one of them is set, the pipe keeps the world position it had.
                child.transform.parent = parent.transform;

                // Clicks stay off until free_pipes_for turns them back on, which it does only if
                // water_det.loading is set at that time.
                water_det.allow_click = false;

                // Above the partner. Offsets are chosen from letters of both pipe names, and a few
                // named pipes such as "sv_5" get their own values. Where several ifs in a row
                // match, the last one wins.
                if (direction == 0)

                {
                    if ((water_det.Ret_first_letter(parent.name) == 's' && water_det.Ret_first_letter(child.name) == 's'))
                    {
                        if (parent.name == "sv_5")
                        {
                            child.transform.localPosition = new Vector3(0, -1.0947f, 0);
                        }
                        else
                        {
                            child.transform.localPosition = new Vector3(0, 1.1f, 0);

                        }
                    }
                    else if (water_det.Ret_first_letter(parent.name) == 's')
                    {
                        // For a partner starting with 's' and an own pipe starting otherwise, only
                        // own names whose second and third letters are 'l','d' or 'r','d' get an
                        // offset. Any other name keeps the position it had when parented.
                        if (water_det.Ret_second_letter(child.name) == 'l' && water_det.Ret_third_letter(child.name) == 'd')
                        {
                            if (parent.name == "sv_5")
                            {
                                child.transform.localPosition = new Vector3(0.153f, -0.956f, 0);
                            }
                            else
                            {
                                child.transform.localPosition = new Vector3(-0.14f, 1f, 0);


                            }

                        }
                        if (water_det.Ret_second_letter(child.name) == 'r' && water_det.Ret_third_letter(child.name) == 'd')
                        {
                            if (parent.name == "sv_5")
                            {
                                child.transform.localPosition = new Vector3(-0.158f, -0.99f, 0);
                            }
                            else
                            {
                                child.transform.localPosition = new Vector3(0.14f, 1f, 0);

                            }

                        }

                    }
                    else if (water_det.Ret_first_letter(parent.name) == 'c')
                    {
                        // With a partner starting with 'c', later tests override earlier ones.
                        // Example: partner "cur" with own pipe "crd" first gets (0.35, 1.2, 0)
                        // from the second-letter test, then (0, 1.2, 0) because the partner's
                        // third letter is also 'r'.
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_third_letter(parent.name) == 'r')
                        {
                            child.transform.localPosition = new Vector3(-0.17f, 1.3f, 0);

                        }
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_third_letter(parent.name) == 'l')
                        {
                            child.transform.localPosition = new Vector3(0.17f, 1.3f, 0);

                        }
                        if (water_det.Ret_second_letter(child.name) == 'r')
                        {
                            child.transform.localPosition = new Vector3(0.35f, 1.2f, 0);

                        }
                        if (water_det.Ret_second_letter(child.name) == 'l')
                        {
                            child.transform.localPosition = new Vector3(-0.35f, 1.2f, 0);

                        }
                        if (water_det.Ret_second_letter(child.name) == 'r' && water_det.Ret_third_letter(parent.name) == 'r')
                        {
                            child.transform.localPosition = new Vector3(0.0f, 1.2f, 0);
                        }
                        if (water_det.Ret_second_letter(child.name) == 'l' && water_det.Ret_third_letter(parent.name) == 'l')
                        {
                            child.transform.localPosition = new Vector3(0f, 1.2f, 0);
                        }
                    }

                    // Unparenting keeps the world position just set, and the scale is applied
                    // afterwards with no parent. Names starting with 'c' get 1.2, other names
                    // whose second letter is 'v' get 1.3 by 1.65, and the rest keep their scale.
                    child.transform.parent = null;
                    if (water_det.Ret_first_letter(child.name) == 'c')
                    {
                        child.transform.localScale = new Vector3(1.2f, 1.2f, 0.2f);
                    }
                    else if (water_det.Ret_second_letter(child.name) == 'v')
                    {
                        child.transform.localScale = new Vector3(1.3f, 1.65f, 0.15f);
                    }
                }




                // Below the partner. A partner name starting with neither 's' nor 'c' puts the
                // pipe one unit straight below it.
                if (direction == 1)

                {
                    if (water_det.Ret_first_letter(parent.name) == 's' && water_det.Ret_first_letter(child.name) == 's')
                    {

                        child.transform.localPosition = new Vector3(0, -1.1f, 0);

                    }
                    else if (water_det.Ret_first_letter(parent.name) == 's')
                    {
                        if (water_det.Ret_second_letter(child.name) == 'u' && water_det.Ret_third_letter(child.name) == 'r')
                        {
                            child.transform.localPosition = new Vector3(0.14f, -1f, 0);

                        }
                        if (water_det.Ret_second_letter(child.name) == 'u' && water_det.Ret_third_letter(child.name) == 'l')
                        {
                            child.transform.localPosition = new Vector3(-0.14f, -1f, 0);

                        }


                    }
                    else if (water_det.Ret_first_letter(parent.name) == 'c')
                    {

                        // The partner named "cld_6" gets offsets with a positive y where other
                        // partners starting with 'c' get a negative y.
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_second_letter(parent.name) == 'r')
                        {
                            child.transform.localPosition = new Vector3(-0.155f, -1.3f, 0);

                        }
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_second_letter(parent.name) == 'l')
                        {
                            if (parent.name == "cld_6")
                            {
                                child.transform.localPosition = new Vector3(-0.18f, 1.35f, 0);
                            }

                            else
                            {
                                child.transform.localPosition = new Vector3(0.155f, -1.3f, 0);

                            }
                        }


                        if (water_det.Ret_second_letter(parent.name) == 'l' && water_det.Ret_second_letter(child.name) == 'u' && water_det.Ret_third_letter(child.name) == 'r')
                        {
                            if (parent.name == "cld_6")
                            {
                                child.transform.localPosition = new Vector3(-0.35f, 1.2f, 0);

                            }
                            else
                            {
                                child.transform.localPosition = new Vector3(0.35f, -1.2f, 0);

                            }
                        }


                        if (water_det.Ret_second_letter(parent.name) == 'r' && water_det.Ret_second_letter(child.name) == 'u' && water_det.Ret_third_letter(child.name) == 'l')
                        {
                            child.transform.localPosition = new Vector3(-0.35f, -1.2f, 0);

                        }

                        // Covers two names starting with 'c' where the own pipe's third letter
                        // equals the partner's second letter. For example, own "cur" with partner
                        // "crd" gets (0, -1.2, 0).
                        if (water_det.Ret_first_letter(child.name) == 'c' && water_det.Ret_first_letter(parent.name) == 'c' && water_det.Ret_third_letter(child.name) == water_det.Ret_second_letter(parent.name))
                        {
                            if (water_det.Ret_second_letter(child.name) == 'u' && water_det.Ret_third_letter(child.name) == 'l')
                            {
                                if (parent.name == "cld_6")
                                {
                                    child.transform.localPosition = new Vector3(0f, 1.2f, 0);

                                }
                                else
                                {
                                    child.transform.localPosition = new Vector3(0f, -1.2f, 0);

                                }
                            }
                            if (water_det.Ret_second_letter(child.name) == 'u' && water_det.Ret_third_letter(child.name) == 'r')
                            {
                                child.transform.localPosition = new Vector3(0f, -1.2f, 0);

                            }
                        }



                    }

                    else
                    {
                        child.transform.localPosition = Vector3.down;

                    }

                    // Same unparent-then-scale step as for direction 0.
                    child.transform.parent = null;

                    if (water_det.Ret_first_letter(child.name) == 'c')
                    {
                        child.transform.localScale = new Vector3(1.2f, 1.2f, 0.2f);
                    }
                    else if (water_det.Ret_second_letter(child.name) == 'v')
                    {
                        child.transform.localScale = new Vector3(1.3f, 1.65f, 0.15f);
                    }



                }




                // Right of the partner. Two names starting with 's' sit 1 unit to the right,
                // except with partner "sh_6", which uses an offset mostly below it.
                if (direction == 2)


                {
                    if (water_det.Ret_first_letter(parent.name) == 's' && water_det.Ret_first_letter(child.name) == 's')
                    {
                        if (parent.name == "sh_6")
                        {
                            child.transform.localPosition = new Vector3(-0.0075f, -1.088f, 0);
                        }
                        else
                        {
                            child.transform.localPosition = new Vector3(1.0f, 0f, 0);

                        }
                    }
                    else
                    {
                        // Every other pair runs the tests below in order, and the final test on a
                        // partner second letter of 'u' overrides earlier results. Example: partner
                        // "cur_1" with own "cld" gets (1.2, 0, 0) in the else branch for second
                        // letter 'l', then the final test changes it to (1.2, -0.35, 0).
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_second_letter(parent.name) == 'u')
                        {
                            child.transform.localPosition = new Vector3(1.33f, -0.168f, 0);

                        }
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_second_letter(parent.name) == 'r')
                        {
                            if (parent.name == "crd_6")
                            {
                                child.transform.localPosition = new Vector3(-0.18f, 1.33f, 0);
                            }
                            else
                            {
                                child.transform.localPosition = new Vector3(1.33f, 0.15f, 0);

                            }
                        }
                        // This if/else splits on a partner starting with 's' and an own name
                        // starting with 'c'. The else also catches partners starting with 'c' for
                        // any own pipe; there, only own second letters 'u' and 'l' set a position.
                        if (water_det.Ret_first_letter(parent.name) == 's' && water_det.Ret_first_letter(child.name) == 'c')
                        {
                            if (water_det.Ret_second_letter(child.name) == 'u')
                            {
                                if (parent.name == "sh_6")
                                {
                                    child.transform.localPosition = new Vector3(0.16f, -0.993f, 0);
                                }
                                else
                                {
                                    child.transform.localPosition = new Vector3(0.92f, 0.185f, 0);
                                }
                            }
                            if (water_det.Ret_second_letter(child.name) == 'l')
                            {
                                if (parent.name == "sh_6")
                                {
                                    child.transform.localPosition = new Vector3(-0.14f, -0.98f, 0);

                                }
                                else
                                {
                                    child.transform.localPosition = new Vector3(0.92f, -0.175f, 0);
                                }
                            }




                        }
                        else
                        {
                            if (water_det.Ret_second_letter(child.name) == 'u')
                            {
                                if (parent.name == "crd_6")
                                {
                                    child.transform.localPosition = new Vector3(-0.35f, 1.2f, 0);
                                }
                                else
                                {
                                    child.transform.localPosition = new Vector3(1.2f, 0.35f, 0);
                                }
                            }
                            if (water_det.Ret_second_letter(child.name) == 'l')
                            {
                                if (parent.name == "crd_6")
                                {
                                    child.transform.localPosition = new Vector3(0f, 1.2f, 0);

                                }
                                else
                                {
                                    child.transform.localPosition = new Vector3(1.2f, 0f, 0);
                                }
                            }
                        }
                        // Runs after the branches above for any partner whose second letter is
                        // 'u', replacing the position for own names whose second letter is 'l' or
                        // 'u'.
                        if (water_det.Ret_second_letter(parent.name) == 'u')
                        {
                            if (water_det.Ret_second_letter(child.name) == 'l')
                            {
                                child.transform.localPosition = new Vector3(1.2f, -0.35f, 0);
                            }
                            if (water_det.Ret_second_letter(child.name) == 'u')
                            {
                                child.transform.localPosition = new Vector3(1.2f, 0f, 0);
                            }

                        }
                    }
                    // Unparent, then scale. For left or right links, 'c' names get 1.2 and 's'
                    // names get 1.75 by 1.3, wider than the up and down values.
                    child.transform.parent = null;

                    if (water_det.Ret_first_letter(child.name) == 'c')
                    {
                        child.transform.localScale = new Vector3(1.2f, 1.2f, 0.2f);
                    }

                    else if (water_det.Ret_first_letter(child.name) == 's')
                    {
                        child.transform.localScale = new Vector3(1.75f, 1.3f, 0.2f);
                    }

                }



                // Left of the partner, with negative x offsets; partners "sh_6" and "cul_6" have
                // their own values.
                if (direction == 3)


                {
                    if (water_det.Ret_first_letter(parent.name) == 's' && water_det.Ret_first_letter(child.name) == 's')
                    {
                        if (parent.name == "sh_6")
                        {
                            child.transform.localPosition = new Vector3(-0.0145f, -1.089f, 0);
                        }
                        else
                        {
                            child.transform.localPosition = new Vector3(-1.0f, 0f, 0);

                        }
                    }
                    else
                    {
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_second_letter(parent.name) == 'u')
                        {
                            if (parent.name == "cul_6")
                            {
                                child.transform.localPosition = new Vector3(-0.18f, 1.33f, 0);
                            }
                            else
                            {
                                child.transform.localPosition = new Vector3(-1.33f, -0.16f, 0);

                            }


                        }
                        if (water_det.Ret_first_letter(child.name) == 's' && water_det.Ret_second_letter(parent.name) == 'l')
                        {
                            child.transform.localPosition = new Vector3(-1.33f, 0.16f, 0);

                        }
                        // For own names starting with 'c', a partner whose second letter is 'l' is
                        // handled by the first two tests. All other partners go through the nested
                        // tests, where the last match wins.
                        if (water_det.Ret_first_letter(child.name) == 'c')
                        {
                            if (water_det.Ret_second_letter(parent.name) == 'l' && water_det.Ret_second_letter(child.name) == 'r')
                            {
                                child.transform.localPosition = new Vector3(-1.2f, 0f, 0);

                            }
                            else if (water_det.Ret_second_letter(parent.name) == 'l' && water_det.Ret_second_letter(child.name) == 'u')
                            {
                                child.transform.localPosition = new Vector3(-1.2f, 0.35f, 0);

                            }

                            else
                            {
                                if (water_det.Ret_second_letter(child.name) == 'r' && water_det.Ret_first_letter(parent.name) == 's')
                                {
                                    if (parent.name == "sh_6")
                                    {
                                        child.transform.localPosition = new Vector3(0.147f, -1f, 0);
                                    }
                                    else
                                    {
                                        child.transform.localPosition = new Vector3(-0.9f, -0.17f, 0f);
                                    }
                                }
                                if (water_det.Ret_second_letter(child.name) == 'u' && water_det.Ret_first_letter(parent.name) == 's')
                                {
                                    if (parent.name == "sh_6")
                                    {
                                        child.transform.localPosition = new Vector3(-0.173f, -1f, 0);
                                    }
                                    else
                                    {
                                        child.transform.localPosition = new Vector3(-0.9f, 0.17f, 0);
                                    }

                                }


                                if (water_det.Ret_second_letter(parent.name) == 'u')
                                {
                                    if (water_det.Ret_second_letter(child.name) == 'r')
                                    {
                                        if (parent.name == "cul_6")
                                        {
                                            child.transform.localPosition = new Vector3(-0.35f, 1.2f, 0);
                                        }
                                        else
                                        {
                                            child.transform.localPosition = new Vector3(-1.2f, -0.35f, 0f);
                                        }



                                    }

                                    if (water_det.Ret_second_letter(child.name) == 'u')
                                    {
                                        if (parent.name == "cul_6")
                                        {
                                            child.transform.localPosition = new Vector3(0f, 1.2f, 0);

                                        }
                                        else
                                        {
                                            child.transform.localPosition = new Vector3(-1.2f, 0f, 0);

                                        }


                                    }
                                }

                            }



                        }

                    }
                    // Same unparent-then-scale step as for direction 2.
                    child.transform.parent = null;

                    if (water_det.Ret_first_letter(child.name) == 'c')
                    {
                        child.transform.localScale = new Vector3(1.2f, 1.2f, 0.2f);
                    }

                    else if (water_det.Ret_first_letter(child.name) == 's')
                    {
                        child.transform.localScale = new Vector3(1.75f, 1.3f, 0.2f);
                    }


                }



                // A pipe not yet linked is on its first connection. The end whose Point_name is
                // still empty, checked from child 0 first, has its collider switched off and on,
                // so the physics step reports the overlaps it now has as new trigger contacts.
                if (child.tag != "full_pipe" && child.tag != "full_water")

                {
                    if (child.transform.GetChild(0).GetComponent<point_detector>().Point_name == string.Empty)
                    {
                        child.transform.GetChild(0).GetComponent<Collider>().enabled = false;
                        child.transform.GetChild(0).GetComponent<Collider>().enabled = true;
                    }

                    else if (child.transform.GetChild(2).GetComponent<point_detector>().Point_name == string.Empty)
                    {
                        child.transform.GetChild(2).GetComponent<Collider>().enabled = false;
                        child.transform.GetChild(2).GetComponent<Collider>().enabled = true;
                    }
                }







                // A pipe tagged "full_water" keeps that tag, and any other becomes "full_pipe";
                // snap_off checks that tag, and other ends can snap to a pipe that has it.
                if (child.tag != "full_water")
                {
                    GameObject.Find(child.name).tag = "full_pipe";
                }



                // Both ends of the partner, and the linked end of the own pipe, become "Finish",
                // so leaving them runs snap_off from OnTriggerExit. The own end qualifies only
                // with a Point_name and a partner set, and child 0 is checked before child 2.
                GameObject.Find(parent.name).transform.GetChild(0).tag = "Finish";
                GameObject.Find(parent.name).transform.GetChild(2).tag = "Finish";
                if (child.transform.GetChild(0).GetComponent<point_detector>().Point_name != string.Empty && child.transform.GetChild(0).GetComponent<point_detector>().parent != null)

                {
                    child.transform.GetChild(0).tag = "Finish";
                }
                else if (child.transform.GetChild(2).GetComponent<point_detector>().Point_name != string.Empty && child.transform.GetChild(2).GetComponent<point_detector>().parent != null)

                {
                    child.transform.GetChild(2).tag = "Finish";
                }

                // Plays the AudioSource on the object named "stick" for each completed snap.
                GameObject.Find("stick").GetComponent<AudioSource>().Play();

                StartCoroutine(free_pipes_for());
            }
        }
    }

    /// <summary>
    /// Turns clicks back on 0.2 seconds after a snap, but only when water_det.loading is true at
    /// that moment; otherwise allow_click stays false.
    /// </summary>
    IEnumerator free_pipes_for()
    {
        yield return new WaitForSeconds(0.2f);
        if (water_det.loading)
        {
            water_det.allow_click = true;
        }

    }




    /// <summary>
    /// Returns the compass entry with the largest dot product with v. The first entry always beats
    /// negative infinity, and ties go to the earlier entry; z is ignored because no entry has a z
    /// part. Example: (-2, 1.5, 0) gives dot products -2, 2, 1.5 and -1.5, so (-1, 0, 0) is
    /// returned.
    /// </summary>
    public Vector3 getDir(Vector3 v)
    {
        float maxDot = float.NegativeInfinity;
        Vector3 ret = Vector3.zero;
        foreach (Vector3 e in compass)
        {
            float d = Vector3.Dot(v, e);
            if (d > maxDot)
            {
                ret = e;
                maxDot = d;
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns the first character of str. An empty string throws IndexOutOfRangeException and null
    /// throws NullReferenceException.
    /// </summary>
    public char Ret_first_letter(string str)
    {
        return str[0];
    }
}
