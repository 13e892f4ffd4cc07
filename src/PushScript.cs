/*
 * Reads word tiles laid out on a grid as rules and applies them to game objects. Scentence, run on
 * a noun tile, casts short 2D rays down and right on the PushText layer and steps from word to
 * word to match "noun Is target" or "noun And noun Is target", each with at most one trailing "And
 * target". A noun target goes to IsA, which hands the target noun to PushBlock on the subject's
 * objects. A property target goes to IsC, which enables the matching behaviour component on them.
 * Each word of a matched rule gets its PushUsing component enabled, and a first pass may call
 * GM.Instance.PushUpdateScentence(false).
 */
using System.Runtime;
using DG.Tweening;
using UnityEngine;

public class PushScript : MonoBehaviour
{
    /// <summary>
    /// Selects which of the three word fields matters. As Ray reads them, type A tiles hold a noun
    /// in typeA, type B tiles hold a connector (Is or And) in typeB, and type C tiles hold a
    /// property in typeC.
    /// </summary>
    public PushBoxWordType type;
    /// <summary>
    /// The noun. Its ToString() name is the name IsA and IsC search with when this tile is the
    /// subject, and the name handed to PushBlock or compared against object names when this tile is
    /// a target.
    /// </summary>
    public PushBoxWordA typeA = PushBoxWordA.None;
    /// <summary>
    /// Ray acts only on Is and And; any other value on a type B tile ends the sentence at that
    /// tile.
    /// </summary>
    public PushBoxWordB typeB = PushBoxWordB.None;
    /// <summary>
    /// Read by IsC on a target tile. Each handled property has its own block there, and None or any
    /// value without a block changes nothing.
    /// </summary>
    public PushBoxWordC typeC = PushBoxWordC.None;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Entry point for one tile. repeat defaults to true and is passed unchanged to both rays,
    /// where it only decides whether a matched rule ends with a call to
    /// GM.Instance.PushUpdateScentence(false).
    /// </summary>
    public void Scentence(bool repeat=true)
    {
        // Only a noun can start a sentence, so Is, And and property tiles do nothing here. Down is
        // read before right, so a tile heading both a column and a row sentence applies both
        // rules, the vertical one first.
        if (type==PushBoxWordType.A)
        {
            Ray(Vector2.down,repeat);
            Ray(Vector2.right,repeat);
        }
    }

    /// <summary>
    /// Applies "this noun is that noun". Every object GM.FindObjects returns for this tile's noun
    /// under "Blocks" becomes the noun named on targetWord. targetWord must carry a PushScript.
    /// </summary>
    void IsA(GameObject targetWord)
    {
        // The subject is always this tile's noun, even when Ray matched through a second noun
        // joined by And. The list comes from GM.Instance.FindObjects called with that name and
        // "Blocks".
        var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
        foreach (var obj in objs)
        {
            // A target equal to the object's own name, such as Rock Is Rock, does not convert the
            // object. Instead its PushNeverTransform is enabled when present; this branch never
            // disables it.
            if (obj.name == targetWord.transform.gameObject.GetComponent<PushScript>().typeA.ToString())
            {
                if (obj.GetComponent<PushNeverTransform>())
                {
                    obj.GetComponent<PushNeverTransform>().enabled = true;
                }
            }
            else
            {
                // Every other object must carry PushBlock, since its result is used without a
                // check. A Text target calls TransformToText and any other noun calls Transform,
                // each given the target's noun name, e.g. "Rock".
                if (targetWord.transform.gameObject.GetComponent<PushScript>().typeA == PushBoxWordA.Text)
                {
                    obj.GetComponent<PushBlock>().TransformToText(targetWord.transform.gameObject.GetComponent<PushScript>().typeA
                        .ToString());
                }
                else
                {
                    obj.GetComponent<PushBlock>().Transform(targetWord.transform.gameObject.GetComponent<PushScript>().typeA
                        .ToString()); 
                }
            }
        }
    }
    
    /// <summary>
    /// Applies "this noun is property": the component matching targetWord's typeC is enabled on every
    /// object found for this tile's noun. Objects without that component are skipped. This method
    /// only switches behaviours on and never turns one off.
    /// </summary>
    void IsC(GameObject targetWord)
    {
        // typeC holds one value, so at most one of the following blocks runs. Each block repeats
        // the same lookup of this tile's objects and differs only in the component it enables. For
        // Rock Is Push, only the PushPush block matches.
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.You)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushPlayer>())
                {
                    obj.GetComponent<PushPlayer>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Win)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushWin>())
                {
                    obj.GetComponent<PushWin>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Stop)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushStop>())
                {
                    obj.GetComponent<PushStop>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Push)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushPush>())
                {
                    obj.GetComponent<PushPush>().enabled = true;
                }
            }
        }  
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Defeat)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushDefeat>())
                {
                    obj.GetComponent<PushDefeat>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Float)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushFloat>())
                {
                    obj.GetComponent<PushFloat>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Sink)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushSink>())
                {
                    obj.GetComponent<PushSink>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Melt)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushMelt>())
                {
                    obj.GetComponent<PushMelt>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Hot)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushHot>())
                {
                    obj.GetComponent<PushHot>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Blast)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushBlast>())
                {
                    obj.GetComponent<PushBlast>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Open)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushOpen>())
                {
                    obj.GetComponent<PushOpen>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Shut)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushShut>())
                {
                    obj.GetComponent<PushShut>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Strong)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushStrong>())
                {
                    obj.GetComponent<PushStrong>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Weak)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushWeak>())
                {
                    obj.GetComponent<PushWeak>().enabled = true;
                }
            }
        }
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Swim)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushSwim>())
                {
                    obj.GetComponent<PushSwim>().enabled = true;
                }
            }
        }
        // Collect is the last property handled here; for any typeC value not covered by these
        // blocks, every object stays unchanged.
        if (targetWord.transform.gameObject.GetComponent<PushScript>().typeC == PushBoxWordC.Collect)
        {
            var objs=GM.Instance.FindObjects(typeA.ToString(),"Blocks");
            foreach (var obj in objs)
            {
                if (obj.GetComponent<PushCollect>())
                {
                    obj.GetComponent<PushCollect>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Matches one sentence that starts at this tile and runs along direction, which Scentence
    /// passes as down or right. Each step is a raycast of 0.6 units from the previous word's
    /// position, limited to the PushText layer. A chain stops at a gap wider than that, or at a
    /// word that breaks the pattern.
    /// </summary>
    void Ray(Vector2 direction,bool repeat)
    {
        // 1 << NameToLayer("PushText") turns the layer index into a one-layer mask, so colliders
        // on other layers along the line are not read as words.
        RaycastHit2D hit = Physics2D.Raycast(this.transform.position, direction,0.6f,( 1 << LayerMask.NameToLayer("PushText")));
        // hit.transform is null when nothing on the layer lies within range, which leaves this
        // direction unmatched.
        if (hit.transform)
        {
            var scriptObject = hit.transform.gameObject.GetComponent<PushScript>();
            // Only a connector may directly follow the subject; a noun or property right after it
            // matches nothing.
            if (scriptObject&&scriptObject.type==PushBoxWordType.B)
            {
                // First form, subject Is target. For Rock Is Push read rightwards, hit is Is and
                // hit2 is Push (type C), so IsC runs with the Push tile and all three tiles are
                // marked in use.
                if (scriptObject.typeB == PushBoxWordB.Is)
                {
                    RaycastHit2D hit2 = Physics2D.Raycast((Vector2) hit.transform.position, direction, 0.6f,
                        (1 << LayerMask.NameToLayer("PushText")));
                    // No word within range after Is leaves the sentence unmatched and also skips
                    // the repeat call below.
                    if (hit2.transform)
                    {
                        var typeObject = hit2.transform.gameObject.GetComponent<PushScript>();
                        if (typeObject)
                        {
                            // A target that is neither a noun nor a property applies nothing and
                            // marks nothing, yet the trailing And check and the repeat call below
                            // still run.
                            if (typeObject.type == PushBoxWordType.A)
                            {
                                IsA(hit2.transform.gameObject);
                                
                                // Each word tile in a matched rule must carry PushUsing, as
                                // enabled is set on GetComponent's result directly. PushWord reads
                                // this flag to show the word at full alpha.
                                this.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                hit.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                hit2.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                            }
                            else if (typeObject.type == PushBoxWordType.C)
                            {
                                IsC(hit2.transform.gameObject);
                                this.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                hit.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                hit2.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                            }
                            
                            
                            // Optional tail, target And second target, e.g. Rock Is Push And Win,
                            // which adds IsC with the Win tile. Only one tail is read; a further
                            // And after the second target is not looked at.
                            RaycastHit2D hit3 = Physics2D.Raycast((Vector2) hit2.transform.position, direction, 0.6f,
                                (1 << LayerMask.NameToLayer("PushText")));
                            if (hit3.transform)
                            {
                                
                                var typeObjectB = hit3.transform.gameObject.GetComponent<PushScript>();
                                if (typeObjectB)
                                {
                                    if (typeObjectB.type == PushBoxWordType.B)
                                    {
                                        // Any other connector after the target ends the sentence
                                        // without a tail.
                                        if (typeObjectB.typeB == PushBoxWordB.And)
                                        {
                                            RaycastHit2D hit4 = Physics2D.Raycast((Vector2) hit3.transform.position, direction, 0.6f,
                                                (1 << LayerMask.NameToLayer("PushText")));
                                            if (hit4.transform)
                                            {
                                        
                                                var typeObjectC = hit4.transform.gameObject.GetComponent<PushScript>();
                                                if (typeObjectC)
                                                {
                                                    if (typeObjectC.type == PushBoxWordType.A)
                                                    {
                                                        IsA(hit4.transform.gameObject);
                                                        // Only the And tile and the second target are marked
                                                        // here. The first three words were marked above,
                                                        // provided the first target was a noun or property.
                                                        hit3.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                        hit4.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    }
                                                    else if (typeObjectC.type == PushBoxWordType.C)
                                                    {
                                                        IsC(hit4.transform.gameObject);
                                                        hit3.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                        hit4.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    }
                                                }
                                        
                                            }
                                        }
                                    }
                                }
                            }
                            // Runs once per matched Is sentence when repeat is true, whether or
                            // not a tail followed. Within this class repeat gates only this call,
                            // so a pass run through Scentence(false) applies the same rules
                            // without making it.
                            if(repeat)
                                GM.Instance.PushUpdateScentence(false);
                        }
                        
                    }
                }
               
                // Second form, subject And noun Is target. For Rock And Wall Is Stop, hit is And,
                // hit2 Wall, hit3 Is and hit4 Stop. IsC then runs for this tile's noun only,
                // because IsA and IsC take the subject from this tile; Wall's own Ray, when run,
                // meets Is directly and takes the first form.
                if (scriptObject.typeB == PushBoxWordB.And)
                {
                    RaycastHit2D hit2 = Physics2D.Raycast((Vector2) hit.transform.position, direction, 0.6f,
                        (1 << LayerMask.NameToLayer("PushText")));
                    if (hit2.transform)
                    {
                        var scriptObject2 = hit2.transform.gameObject.GetComponent<PushScript>();
                        if (scriptObject2)
                        {
                            // The second word must be a noun and the third must be Is; any other
                            // arrangement matches nothing and makes no repeat call.
                            if (scriptObject2.type == PushBoxWordType.A)
                            {
                                RaycastHit2D hit3 = Physics2D.Raycast((Vector2) hit2.transform.position, direction, 0.6f,
                                    (1 << LayerMask.NameToLayer("PushText")));
                                if (hit3.transform)
                                {
                                    var scriptObject3 = hit3.transform.gameObject.GetComponent<PushScript>();
                                    if (scriptObject3 && scriptObject3.type == PushBoxWordType.B &&
                                        scriptObject3.typeB == PushBoxWordB.Is)
                                    {
                                        RaycastHit2D hit4 = Physics2D.Raycast((Vector2) hit3.transform.position, direction, 0.6f,
                                            (1 << LayerMask.NameToLayer("PushText")));
                                        if (hit4.transform)
                                        {
                                            var typeObject = hit4.transform.gameObject.GetComponent<PushScript>();
                                            if (typeObject)
                                            {
                                                if (typeObject.type == PushBoxWordType.A)
                                                {
                                                    // All five words, both nouns included, are marked in
                                                    // use.
                                                    IsA(hit4.transform.gameObject);
                                                    this.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit2.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit3.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit4.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                }
                                                else if (typeObject.type == PushBoxWordType.C)
                                                {
                                                    IsC(hit4.transform.gameObject);
                                                    this.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit2.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit3.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                    hit4.transform.gameObject.GetComponent<PushUsing>().enabled = true;
                                                }

                                                // Same single optional And tail as in the first
                                                // form, read onward from the target's position.
                                                RaycastHit2D hit5 = Physics2D.Raycast((Vector2) hit4.transform.position,
                                                    direction, 0.6f, (1 << LayerMask.NameToLayer("PushText")));
                                                if (hit5.transform)
                                                {
                                                    var typeObjectB = hit5.transform.gameObject.GetComponent<PushScript>();
                                                    if (typeObjectB)
                                                    {
                                                        if (typeObjectB.type == PushBoxWordType.B)
                                                        {
                                                            if (typeObjectB.typeB == PushBoxWordB.And)
                                                            {
                                                                RaycastHit2D hit6 = Physics2D.Raycast((Vector2) hit5.transform.position,
                                                                    direction, 0.6f, (1 << LayerMask.NameToLayer("PushText")));
                                                                if (hit6.transform)
                                                                {
                                                                    var typeObjectC = hit6.transform.gameObject.GetComponent<PushScript>();
                                                                    if (typeObjectC)
                                                                    {
                                                                        if (typeObjectC.type == PushBoxWordType.A)
                                                                        {
                                                                            IsA(hit6.transform.gameObject);
                                                                            hit5.transform.gameObject.GetComponent<PushUsing>()
                                                                                .enabled = true;
                                                                            hit6.transform.gameObject.GetComponent<PushUsing>()
                                                                                .enabled = true;
                                                                        }
                                                                        else if (typeObjectC.type == PushBoxWordType.C)
                                                                        {
                                                                            IsC(hit6.transform.gameObject);
                                                                            hit5.transform.gameObject.GetComponent<PushUsing>()
                                                                                .enabled = true;
                                                                            hit6.transform.gameObject.GetComponent<PushUsing>()
                                                                                .enabled = true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // Same repeat rule as in the first form: one call
                                                // per matched sentence of this form when repeat is
                                                // true.
                                                if(repeat)
                                                    GM.Instance.PushUpdateScentence(false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                    }
                }

            }
            
            
        }
        
        
    }
}
