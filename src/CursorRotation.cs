/*
 * Animates a software mouse cursor by cycling through a list of textures. Update hands
 * _mouseTexture to Cursor.SetCursor every frame. Meanwhile the TextureRotation coroutine steps
 * _mouseTexture through _textures[0] to _textures[119] at 0.05 s intervals and counts each step in
 * _i. When _i reaches 120, Update resets it and starts another pass, so the animation loops. While
 * _isPlaying is true the loop is stopped and the cursor is held on _textures[121]; after game
 * over, with play stopped, it is held on _textures[0].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CursorRotation : MonoBehaviour
{
    /// <summary>
    /// Only used to read GameIsOver; when left unassigned, the game-over branch of Update is
    /// skipped.
    /// </summary>
    public GameOverMenu _gameOverMenu; 

    /// <summary>
    /// Texture applied by every Update. It is null until first assigned, so the very first Update
    /// passes null to SetCursor, which shows the default cursor for that frame.
    /// </summary>
    private Texture2D _mouseTexture;

    /// <summary>
    /// Needs at least 122 entries: 0 to 119 are animation frames and 121 is the cursor shown while
    /// _isPlaying; index 120 is never read here. A shorter list throws ArgumentOutOfRangeException
    /// when the missing index is reached.
    /// </summary>
    public List<Texture2D> _textures;

    /// <summary>
    /// Steps shown by the current pass. A pass begun at 0 ends at exactly 120, the value Update
    /// waits for; a pass begun at 5 ends at 125 and does not trigger the restart.
    /// </summary>
    public int _i;

    /// <summary>
    /// GameOverMenu sets this true when play resumes and false when it pauses; MainMenu sets it
    /// false at start. While true, every Update stops the animation.
    /// </summary>
    public bool _isPlaying;

    /// <summary>
    /// Request to start a pass on the next Update. Update clears it once the pass is started, and
    /// the _isPlaying branch clears it too, so a request made while playing is dropped.
    /// </summary>
    public bool Coroutine = true;


    private void Start()
    {
        // Re-arms the request so the first Update starts the animation whatever value was
        // serialized.
        Coroutine = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the branches below, so a texture chosen in this Update is applied on the
        // next one. ForceSoftware has Unity draw the cursor itself, with the hotspot at the
        // texture's top-left corner.
        Cursor.SetCursor(_mouseTexture, Vector2.zero, CursorMode.ForceSoftware);

        // End of a pass begun at 0. TextureRotation sets frame 119 and ends without waiting, and
        // this restart replaces it with frame 0 at once, so frame 119 is applied for a single
        // Update.
        if (_i == 120)
        {
            _i = 0;
            // Started by name because StopCoroutine with a string only stops coroutines started
            // with that string. StartCoroutine runs the method up to its first yield immediately,
            // so frame 0 is set here.
            StartCoroutine("TextureRotation");
        }

        // Covers the first pass, while _i is still below 120 and the counter check cannot fire.
        if (Coroutine)
        {

            StartCoroutine("TextureRotation");
            Coroutine = false;
        }

        // Checked after both starts, so a pass started earlier in this same Update is stopped
        // before it advances.
        if (_isPlaying)
        {
            _mouseTexture = _textures[121];

            // Stops the pass mid-way and leaves _i at its count. Only Start sets Coroutine to true
            // in this class, so once _isPlaying turns false the loop restarts here only through
            // the _i == 120 check.
            StopCoroutine("TextureRotation");

            Coroutine = false;
        }

        // With play stopped and no start pending, a finished game puts _textures[0] in place each
        // Update.
        if (_gameOverMenu != null)
        {
            if (!_isPlaying && !Coroutine)
            {
                if (_gameOverMenu.GameIsOver)
                {
                    _mouseTexture = _textures[0];
                }
            }
        }
    }

    /// <summary>
    /// One pass is 120 steps, each setting _textures[k] and counting it in _i, separated by 119
    /// waits of 0.05 s, so a pass lasts about 5.95 s. Frame k appears about k × 0.05 s after the
    /// pass starts.
    /// </summary>
    public IEnumerator TextureRotation()
    {
        _mouseTexture = _textures[0];
        _i++;
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the cursor freezes on the
        // current frame.
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[1];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[2];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[3];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[4];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[5];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[6];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[7];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[8];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[9];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[10];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[11];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[12];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[13];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[14];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[15];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[16];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[17];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[18];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[19];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[20];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[21];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[22];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[23];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[24];
        _i++;
        yield return new WaitForSeconds(0.05f);

        // Frame 25 arrives about 1.25 s in. Each wait resumes on the first frame at or after 0.05
        // s, so at low frame rates the steps stretch.
        _mouseTexture = _textures[25];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[26];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[27];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[28];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[29];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[30];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[31];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[32];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[33];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[34];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[35];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[36];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[37];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[38];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[39];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[40];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[41];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[42];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[43];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[44];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[45];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[46];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[47];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[48];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[49];
        _i++;
        yield return new WaitForSeconds(0.05f);

        // Frame 50 arrives about 2.5 s in, with _i reaching 51 for a pass begun at 0; the restart
        // at 120 is still 70 steps away.
        _mouseTexture = _textures[50];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[51];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[52];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[53];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[54];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[55];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[56];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[57];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[58];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[59];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[60];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[61];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[62];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[63];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[64];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[65];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[66];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[67];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[68];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[69];
        _i++;
        yield return new WaitForSeconds(0.05f);

        // Frame 70 arrives about 3.5 s in. If _isPlaying stops the pass during the wait after this
        // step, _i stays at 71.
        _mouseTexture = _textures[70];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[71];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[72];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[73];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[74];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[75];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[76];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[77];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[78];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[79];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[80];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[81];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[82];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[83];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[84];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[85];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[86];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[87];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[88];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[89];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[90];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[91];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[92];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[93];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[94];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[95];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[96];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[97];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[98];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[99];
        _i++;
        yield return new WaitForSeconds(0.05f);

        // Frame 100 arrives about 5.0 s in. Frame indices here are literals, so changing the frame
        // count needs matching steps and a matching 120 check in Update.
        _mouseTexture = _textures[100];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[101];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[102];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[103];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[104];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[105];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[106];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[107];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[108];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[109];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[110];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[111];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[112];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[113];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[114];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[115];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[116];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[117];
        _i++;
        yield return new WaitForSeconds(0.05f);

        _mouseTexture = _textures[118];
        _i++;
        yield return new WaitForSeconds(0.05f);

        // The last frame arrives about 5.95 s in, with no wait after it.
        _mouseTexture = _textures[119];
        // Brings _i to 120 for the restart check in Update.
        _i++;
    }
}
