/*
 * Simulates a swaying chain of tail segments behind head. FixedUpdate pulls each transform in
 * chains toward the one before it and adds sine offsets whose speed, strength and stiffness grow
 * with the rigidbody's speed and the chain length. addSegment lengthens the chain. adjustSegments
 * rebuilds every segment from a set chosen by player level and type and sizes them along a
 * per-colour curve. onSkill tints the first segments' materials through a cooldown fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SparkleTail : MonoBehaviour {
    public SparklePlayer _player;
    public Transform head;
    private float baseSinSpeed;
    private float baseSinStrength;
    private float baseStifness;
    private float baseSinSize;

    private float timer;
    public Transform playerRoot; 
    private int nextSegmentToAddIndex;
    private int mask;
    public List<Transform> chains = new List<Transform>();
    public List<MeshFilter> mesh = new List<MeshFilter>();
    public float sinSpeed = 1f;
    public float sinStrength = .005f;
    public float stifness = .005f;
    public float sinSize = 1f;

    private Rigidbody _rigidbody;
    private Renderer _renderer;
    /// <summary>
    /// Static, so the shader property ID is looked up once and shared; -1 marks it as not yet set.
    /// </summary>
    private static int _tintColorPropertyID = -1;

    private void Awake() {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void Start() {
        if (_tintColorPropertyID < 0) {
            _tintColorPropertyID = Shader.PropertyToID("_TintColor");
        }


        // Inspector values are stored as bases, because FixedUpdate overwrites the public fields
        // every step.
        baseSinSpeed = sinSpeed;
        baseSinStrength = sinStrength;
        baseStifness = stifness;
        baseSinSize = sinSize;
        mask = 2048;
        _renderer = GetComponent<Renderer>();
    }

    void FixedUpdate() {
        // Skips the step only when the game is paused and the player has no playerInstance.
        if (SparkleGameManager.instance.isGamePaused && !_player.playerInstance) {
            return;
        }
        // timer is the sine phase. It runs backwards, using the sinSpeed from the last step, since
        // sinSpeed is recomputed below.
        timer -= Time.fixedDeltaTime * sinSpeed;

        float speed = _rigidbody.velocity.magnitude;
        // With baseSinSpeed 1 at speed 3 this gives 3.8, capped at 10. Strength 0.005 at speed 3
        // gives 0.02, capped at 0.05.
        sinSpeed = baseSinSpeed * speed + .8f;
        sinSpeed = Mathf.Clamp(sinSpeed, 0, 10);

        sinStrength = baseSinStrength * speed + .005f;
        sinStrength = Mathf.Clamp(sinStrength, 0, 0.05f);

        // sinSize is the phase step between segments. It peaks near 25 segments (0.25*2.5 =
        // 0.625), is zero at 50, and is negative beyond 50.
        sinSize = (chains.Count / 100f) * ((50 - chains.Count) * .1f);
        // Stiffness rises with speed and length. Base 0.005, speed 10 and 25 segments give
        // 0.0005+0.001+0.005 = 0.0065.
        stifness = baseStifness * _rigidbody.velocity.magnitude * .01f + .001f + (chains.Count / 50f) * .01f;

        //head
        chains[0].LookAt(head);
        // After LookAt, forward points from the first link to the head. The link therefore sits
        // one unit behind the head and is pushed further back along head.forward by stiffness
        // times chain length.
        chains[0].position = head.position - chains[0].forward - head.forward * stifness * chains.Count;
        Vector3 mov = chains[0].position;
        mov += chains[0].right * Mathf.Sin(timer) * sinStrength * 0.5f;
        chains[0].position = mov;

        //others
        Vector3 pos = new Vector3();


        // Each link follows the previous link, which was already moved this step, so the loop must
        // run from the head outward.
        for (int i = 1; i < chains.Count; i++) {
            pos = new Vector3();
            chains[i].LookAt(chains[i - 1]);

            Vector3 newPos = Vector3.zero;

            // Inner links sit half their mesh depth behind the previous link, while the last link
            // sits a full unit back.
            if (i != chains.Count - 1) {
                newPos = chains[i - 1].position - chains[i].forward * chains[i].GetComponent<MeshFilter>().mesh.bounds.size.z * .5f - head.forward * stifness * (chains.Count - i * .1f) +
                    chains[i].forward * stifness * 7.5f;
            } else {
                newPos = chains[i - 1].position - chains[i].forward - head.forward * stifness * ((chains.Count - i * .1f)) +
                    chains[i].forward * stifness * 7.5f;
            }

            if (pos != Vector3.zero) {
                chains[i].position = Vector3.Lerp(newPos, pos, Time.fixedDeltaTime * 5);
            } else {
                chains[i].position = newPos;
            }

            mov = chains[i].position;
            int j = i;
            // Sway amplitude grows with the index up to the tenth link and then stays flat.
            // Sideways sway is 2.5 times the vertical sway and uses twice the phase step.
            if (j > 10) {
                j = 10;
            }
            mov += chains[0].right * Mathf.Sin(timer + i * sinSize) * sinStrength * j * .25f;
            mov += chains[0].up * Mathf.Sin(timer + i * sinSize * .5f) * sinStrength * j * .1f;
            chains[i].position = mov;
        }
    }

    public void addSegment(GameObject o) {
        // The new segment starts at the last link's pose with zero scale. It is inserted before
        // the last link, so the tail end stays last, and it is named by a running counter.
        GameObject newC = Instantiate(o, chains[chains.Count - 1].transform.position, chains[chains.Count - 1].transform.rotation);
        newC.transform.localScale = Vector3.zero;
        newC.transform.parent = playerRoot;
        newC.name = nextSegmentToAddIndex + string.Empty;
        nextSegmentToAddIndex++;
        chains.Insert(chains.Count - 1, newC.transform);
    }

    /// <summary>
    /// Grows a segment from baseScale to targetScale over about one second of frame time, stopping
    /// early if the segment is destroyed, then sets the exact target.
    /// </summary>
    IEnumerator scaleUpSegment(Transform segment, Vector3 targetScale, Vector3 baseScale) {
        Vector3 desiredScale = targetScale;
        float timer = 0;
        while (timer <= 1 && segment) {
            segment.localScale = Vector3.Lerp(baseScale, desiredScale, timer);
            timer += Time.deltaTime;
            yield return null;
        }
        if (segment) {
            segment.localScale = desiredScale;
        }
    }

    public void adjustSegments(int targetSetID) {
        SparkleGame.sparkleSegmentSet _determinedSet = new SparkleGame.sparkleSegmentSet();
        int _determinedSetID = 0;
        // A negative id asks for automatic choice: the set for the player's type with the highest
        // requiredLevel not above the player's level, with later entries winning ties. If none
        // match, index 0 is used.
        if (targetSetID >= 0) {
            _determinedSetID = targetSetID;
        } else {
            for (int i = 0; i < SparkleData.instance.data.segmentSets.Count; i++) {
                SparkleGame.sparkleSegmentSet _set = SparkleData.instance.data.segmentSets[i];
                if (_set.requiredLevel <= _player.player.level && _set.requiredLevel >= _determinedSet.requiredLevel && _player.player._type == _set._sparkeType) {
                    _determinedSetID = SparkleData.instance.data.segmentSets.IndexOf(_set);
                    _determinedSet = _set;
                }
            }
        }
        // The set is re-read by index, so an explicit targetSetID must be a valid index into
        // segmentSets.
        _determinedSet = SparkleData.instance.data.segmentSets[_determinedSetID];
        GameObject pawnParent = transform.Find("Pawn").gameObject;

        // The old head pawn, the first child of Pawn, is destroyed before the new one is added
        // under Pawn.
        if (pawnParent.transform.childCount > 0) {
            Destroy(pawnParent.transform.GetChild(0).gameObject);
        }

        GameObject pawn = Instantiate(PrefabHolder.GetPrefab(_determinedSet._head, "ChainPawns/"), pawnParent.transform.position, pawnParent.transform.rotation);
        pawn.transform.localScale = Vector3.one;
        pawn.transform.parent = pawnParent.transform;

        // range scales every segment size with chain length, so 50 links give 1. Chains of 22
        // links or fewer get the 0.45 floor.
        float range = chains.Count / 50f;
        if (range < .45f) {
            range = .45f;
        }
        float tailPosition = 0;

        GameObject go = null;
        Transform segment = null;

        Vector3 targetScale = Vector3.one;
        Vector3 baseScale = Vector3.one;

        // Every link is replaced by a new prefab. Index 0 takes the wing segment when the set
        // names one, then tailA, tailB and tailC split the chain at about 30% and 60%, and only
        // the final index uses _tail. With 10 links: 0 is the wing, 1 is tailA, 2-4 are tailB, 5-8
        // are tailC, and 9 is the tail.
        for (int i = 0; i <= chains.Count - 1; i++) {
            GameObject oldC = chains[i].gameObject;

            if ((i == 0 && _determinedSet._wingSegment != string.Empty)) {
                go = Instantiate(PrefabHolder.GetPrefab(_determinedSet._wingSegment, "ChainPawns/"));
                go.transform.parent = playerRoot;

                if (i < SparkleGameManager.instance.currentGameBlock.player.genotype.Count) {
                    Renderer renderer = go.GetComponentInChildren<Renderer>();
                    Material[] mats = renderer.sharedMaterials;
                }
            } else if ((i) < Mathf.RoundToInt(chains.Count * .3f) - 1) {
                go = Instantiate(PrefabHolder.GetPrefab(_determinedSet._tailA, "ChainPawns/"));
                go.transform.parent = playerRoot;

                if (i < SparkleGameManager.instance.currentGameBlock.player.genotype.Count) {
                    Renderer renderer = go.GetComponentInChildren<Renderer>();
                    Material[] mats = renderer.sharedMaterials;
                }
            } else if ((i) < Mathf.RoundToInt(chains.Count * .6f) - 1) {
                go = Instantiate(PrefabHolder.GetPrefab(_determinedSet._tailB, "ChainPawns/"));
                go.transform.parent = playerRoot;
                if (i < SparkleGameManager.instance.currentGameBlock.player.genotype.Count) {
                    Renderer renderer = go.GetComponentInChildren<Renderer>();
                    Material[] mats = renderer.sharedMaterials;
                }
            } else if ((i) < Mathf.RoundToInt(chains.Count * 1) - 1) {
                go = Instantiate(PrefabHolder.GetPrefab(_determinedSet._tailC, "ChainPawns/"));
                go.transform.parent = playerRoot;

                if (i < SparkleGameManager.instance.currentGameBlock.player.genotype.Count) {
                    Renderer renderer = go.GetComponentInChildren<Renderer>();
                    Material[] mats = renderer.sharedMaterials;
                }
            } else {
                go = Instantiate(PrefabHolder.GetPrefab(_determinedSet._tail, "ChainPawns/"));
                go.transform.parent = playerRoot;
            }
            // The list slot is replaced before the old object is destroyed, so chains always
            // points at the new transform.
            chains[i] = go.transform;

            Animator goAnimator = go.GetComponent<Animator>();
            if (goAnimator) {
                // Idle starts at a normalized time offset of 0.1 per index, so neighbouring links
                // animate out of step.
                goAnimator.Play("Idle", 0, i * 0.1f);
            }

            Destroy(oldC);

            segment = chains[i];
            // tailPosition advances by 1/n per link, so the curve is sampled from 1/n up to 1 at
            // the last link.
            tailPosition = tailPosition + 1f / chains.Count;

            // Any type other than Green or Blue uses the red curve.
            if (_player.player._type == SparkleGame.sparkleType.Red) {
                targetScale = Vector3.one * SparkleData.instance.data.redSparkleShape.Evaluate(tailPosition) * range;
            } else if (_player.player._type == SparkleGame.sparkleType.Green) {
                targetScale = Vector3.one * SparkleData.instance.data.greenSparkleShape.Evaluate(tailPosition) * range;
            } else if (_player.player._type == SparkleGame.sparkleType.Blue) {
                targetScale = Vector3.one * SparkleData.instance.data.blueSparkleShape.Evaluate(tailPosition) * range;
            } else {
                targetScale = Vector3.one * SparkleData.instance.data.redSparkleShape.Evaluate(tailPosition) * range;
            }

            // Only the slot where addSegment inserts new links grows from zero; all other links
            // start at their target size.
            if (i == chains.Count - 2) {
                baseScale = Vector3.zero;
            } else {
                baseScale = targetScale;
            }

            StartCoroutine(scaleUpSegment(segment, targetScale, baseScale));
            // StartCoroutine runs the first step at once and sets the scale to baseScale. A zero
            // start is caught here and set to 0.47 until the coroutine's next step overwrites it.
            if (segment.localScale.x == 0) {
                segment.localScale = Vector3.one * 0.47f;
            }
        }
    }

    private List<Color> startColors;
    private List<Color> endColors;
    private List<Material> tailMats;

    /// <summary>
    /// Collects each distinct material that has the tint property, storing its tint as the end
    /// colour and a derived start colour at the same index. Near-grey tints, with channels within
    /// 0.2 of each other, get an inverted start colour with dimmed green. Coloured tints get their
    /// greyscale. Both lower alpha by 0.3, so (0.5,0.5,0.5,1) becomes (0.5,0.15,0.5,0.7).
    /// </summary>
    private void UpdateMaterials(Renderer ren) {
        Debug.Log("UpdateMaterials");
        if (ren != null) {
            // Renderer.materials returns this renderer's own material instances, so tinting them
            // leaves shared assets unchanged.
            Material[] mats = ren.materials;
            for (int j = 0; j < mats.Length; j++) {
                if (mats[j].HasProperty(_tintColorPropertyID)) {
                    if (!this.tailMats.Contains(mats[j])) {
                        this.tailMats.Add(mats[j]);
                        Color color = mats[j].GetColor(_tintColorPropertyID);
                        this.endColors.Add(color);

                        if (Mathf.Abs(color.r - color.g) < 0.2f && Mathf.Abs(color.r - color.b) < 0.2f) {
                            this.startColors.Add((new Color(1f - color.r, color.g * 0.3f, 1f - color.b, Mathf.Clamp01(color.a - 0.3f))));
                        } else {
                            this.startColors.Add((new Color(color.grayscale, color.grayscale, color.grayscale, Mathf.Clamp01(color.a - 0.3f))));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps val to the blend between the stored end colour and the start colour.
    /// </summary>
    public AnimationCurve cooldownFade;

    /// <summary>
    /// Prepare rebuilds the material lists, so other states assume a Prepare has come first.
    /// </summary>
    public void onSkill(SparkleSkill.SkillState state, float val) {
        if (state == SparkleSkill.SkillState.Prepare) {
            tailMats = new List<Material>();
            startColors = new List<Color>();
            endColors = new List<Color>();
            // Only the first ten links are sampled. GetComponentInChildren can return the link's
            // own renderer, and the Contains check in UpdateMaterials keeps it from being added
            // twice.
            for (int i = 0; i < 10; i++) {
                if (i < chains.Count) {
                    UpdateMaterials(chains[i].GetComponent<Renderer>());
                    UpdateMaterials(chains[i].GetComponentInChildren<Renderer>());
                }
            }
        }

        // The Prepare states fade from the stored tint toward the start colour, and the other
        // states fade back. Each material's curve input is offset by 0.1 per index, so the colour
        // change ripples down the tail.
        if (state == SparkleSkill.SkillState.Prepare || state == SparkleSkill.SkillState.PrepareUpdate) {
            for (int j = 0; j < this.tailMats.Count; j++) {

                this.tailMats[j].SetColor(_tintColorPropertyID, Color.Lerp(this.endColors[j], this.startColors[j], this.cooldownFade.Evaluate(val + j * .1f)));
            }
        } else {
            for (int j = 0; j < this.tailMats.Count; j++) {

                this.tailMats[j].SetColor(_tintColorPropertyID, Color.Lerp(this.startColors[j], this.endColors[j], this.cooldownFade.Evaluate(val + j * .1f)));
            }
        }
    }
}
