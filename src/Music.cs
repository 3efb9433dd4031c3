/*
 * Plays looping background music through one AudioSource and one-shot sound effects through a
 * SoundRes pool, picking each AudioClip by a string name. The last Music to run Awake becomes the
 * shared instance, and other scripts reach it through Instance(), as CarCtro does with
 * playSound("sd_xs"). Both playMusic and playSound first check a GameData switch, so when that
 * switch is 0 the call does nothing. Every clip is assigned in the inspector, and every effect
 * plays at musicVolume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 音频控制类 </summary>
public class Music : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and returned by Instance(); it stays null until some Music has run Awake.
    /// </summary>
    private static Music instance;

    /// <summary> 音乐ID </summary>
    public static string musicID;

    /// <summary> 主菜单背景音乐 </summary>
    public AudioClip bg_menu;

    /// <summary> 复活页面音乐音效 </summary>
    public AudioClip sd_fh;
    /// <summary> 角色按地面专题碰撞盒音效 </summary>
    public AudioClip Audio_Jump;
    /// <summary> 角色碰到空气墙音效 </summary>
    public AudioClip Audio_DownGround;
    /// <summary> 角色获取加分道具音效 </summary>
    public AudioClip Audio_GetCoin;
    /// <summary> 角色走过挡板和地刺音效 </summary>
    public AudioClip Audio_Gap;
    /// <summary> 角色走过地面陷阱音效 </summary>
    public AudioClip Audio_Traps;
    /// <summary> 角色走过炸弹音效 </summary>
    public AudioClip Audio_Boom;
    /// <summary> 角色走过雷达陷阱音效 </summary>
    public AudioClip Audio_Electric;
    /// <summary> 角色走到弹簧音效 </summary>
    public AudioClip Audio_Spring;
    /// <summary> 角色吹到风火轮音效 </summary>
    public AudioClip Audio_Flower;
    /// <summary> 汽车音效经过 </summary>
    public AudioClip Audio_Car;

    /// <summary>
    /// Played under the key "sd_xs"; CarCtro asks for it once per car when the car comes within 5
    /// units of the player.
    /// </summary>
    public AudioClip sd_xs;


    /// <summary>
    /// Played under the key "sd_gunshi".
    /// </summary>
    public AudioClip sd_gunshi;
    /// <summary> 地刺音效 </summary>
    public AudioClip sd_dici;
    /// <summary> 炮火音效 </summary>
    public AudioClip sd_penhuo;
    /// <summary> 闪电音效 </summary>
    public AudioClip sd_shilian;
    /// <summary> 界面切换音效 </summary>
    public AudioClip sd_qiehuan;
    /// <summary> 物品解锁音效 </summary>
    public AudioClip sd_anjian;
    /// <summary> 手机音效 </summary>
    public AudioClip sd_shouji;
    /// <summary> 游戏音效 </summary>
    public AudioClip sd_game;
    /// <summary> 惊吓音效 </summary>
    public AudioClip sd_zaixian;
    /// <summary>
    /// Played under the key "sd_daoju".
    /// </summary>
    public AudioClip sd_daoju;


    /// <summary> 人声 </summary>
    public AudioClip rs_bc;
    /// <summary> 人声 </summary>
    public AudioClip rs_bd;
    /// <summary> 人声 </summary>
    public AudioClip re_lc;
    /// <summary> 人声 </summary>
    public AudioClip rs_ld;
    /// <summary> 人声 </summary>
    public AudioClip rs_jc;
    /// <summary> 人声 </summary>
    public AudioClip rs_jd;
    /// <summary>
    /// This clip and the ones below it are each played under a key equal to the field name.
    /// </summary>
    public AudioClip rs_mc;
    public AudioClip rs_md;
    public AudioClip rs_cc;
    public AudioClip rs_cd;
    public AudioClip rs_sc;
    public AudioClip rs_sd;
    public AudioClip rs_hc;
    public AudioClip rs_hd;
    public AudioClip rs_gc;
    public AudioClip rs_gd;
    /// <summary> 物件音效 </summary>
    public AudioClip rs_oc;
    /// <summary>
    /// Played under the key "rs_od".
    /// </summary>
    public AudioClip rs_od;

    /// <summary>
    /// The only source used for background music; playMusic and PauseMusic drive it directly and
    /// never use the effect pool.
    /// </summary>
    public AudioSource MusicSource;
    /// <summary> 音效 </summary>
    public SoundRes ss;

    /// <summary> 音量 </summary>
    [Range(0, 1)]
    public float musicVolume = 1f;

    private static Dictionary<string, int> gm = new Dictionary<string, int>();


    /// <summary>
    /// The instance is set in Awake rather than Start, so other scripts' Start methods can already
    /// get it from Instance().
    /// </summary>
    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Resets musicVolume to 1 whatever the inspector holds, then prepares the menu clip without
    /// calling Play.
    /// </summary>
    void Start()
    {
        musicVolume = 1f;
        // If MusicSource is unassigned, the assignments throw, and the catch logs an error instead
        // of letting Start fail.
        try
        {
            MusicSource.clip = bg_menu;
            MusicSource.volume = musicVolume;
            MusicSource.loop = true;

        }
        catch (Exception e)
        {
            Debug.LogError("音乐初始化错误!");
        }

    }

    /// <summary>
    /// Returns null if no Music has woken yet, so callers that run earlier get nothing to call.
    /// </summary>
    public static Music Instance()
    {
        return instance;
    }

    /// <summary>
    /// 播放背景音效
    /// </summary>
    /// <param name="name"></param>
    public void playMusic(string name)
    {
        // musicID records the requested track even when music is switched off, so the latest
        // request is known either way.
        musicID = name;
        if (GameData.yinyue == 0)
        {
            return;
        }
        // Stopping first makes the new clip start from its beginning instead of continuing the old
        // playback position.
        MusicSource.Stop();
        // Only two names change the clip; any other name keeps the current clip, which then
        // restarts from the beginning. For example, playMusic("x") while bg_menu is loaded stops
        // bg_menu and plays it again from zero.
        switch (name)
        {
            case "bg_menu":
                MusicSource.clip = bg_menu;
                break;
            case "sd_fh":
                MusicSource.clip = sd_fh;
                break;
        }

        // Volume and looping are set again on every call, so a change to musicVolume takes effect
        // on the next track.
        MusicSource.volume = musicVolume;
        MusicSource.loop = true;
        MusicSource.Play();
    }
    /// <summary>
    /// 暂停音乐
    /// </summary>
    public void PauseMusic()
    {
        // Pause keeps the playback position, and this call also does nothing when GameData.yinyue
        // is 0.
        if (GameData.yinyue == 0)
        {
            return;
        }
        MusicSource.Pause();
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="name"></param>
    public void playSound(string name)
    {
        // When GameData.yinxiao is 0, effects are dropped before any pool source is touched.
        if (GameData.yinxiao == 0)
        {
            return;
        }
        // Keys must match the case strings exactly, and unknown names play nothing. If all
        // SoundRes sources are busy, the sound is dropped silently.
        switch (name)
        {
            case "Audio_Jump":
                {
                    // Every effect shares musicVolume with the music, so the two can't be set
                    // apart here.
                    ss.playSound(Audio_Jump, musicVolume);
                    break;
                }
            case "Audio_DownGround":
                {
                    ss.playSound(Audio_DownGround, musicVolume);
                    break;

                }
            case "Audio_GetCoin":
                {
                    ss.playSound(Audio_GetCoin, musicVolume);
                    break;

                }
            case "Audio_Gap":
                {
                    ss.playSound(Audio_Gap, musicVolume);
                    break;

                }
            case "Audio_Traps":
                {
                    ss.playSound(Audio_Traps, musicVolume);
                    break;

                }
            case "Audio_Boom":
                {
                    ss.playSound(Audio_Boom, musicVolume);
                    break;

                }
            case "Audio_Electric":
                {
                    ss.playSound(Audio_Electric, musicVolume);
                    break;

                }
            case "Audio_Spring":
                {
                    ss.playSound(Audio_Spring, musicVolume);
                    break;

                }
            case "Audio_Flower":
                {
                    ss.playSound(Audio_Flower, musicVolume);
                    break;

                }
            case "Audio_Car":
                {
                    ss.playSound(Audio_Car, musicVolume);
                    break;
                }




            case "sd_qiehuan":
                {
                    ss.playSound(sd_qiehuan, musicVolume);
                    break;
                }
            case "sd_anjian":
                {
                    ss.playSound(sd_anjian, musicVolume);
                    break;
                }
            case "sd_shouji":
                {
                    ss.playSound(sd_shouji, musicVolume);
                    break;
                }
            case "sd_game":
                {
                    ss.playSound(sd_game, musicVolume);
                    break;
                }
            case "sd_zaixian":
                {
                    ss.playSound(sd_zaixian, musicVolume);
                    break;
                }
            case "sd_daoju":
                {
                    ss.playSound(sd_daoju, musicVolume);
                    break;
                }





            case "rs_bc":
                {
                    ss.playSound(rs_bc, musicVolume);
                    break;
                }
            case "rs_bd":
                {
                    ss.playSound(rs_bd, musicVolume);
                    break;
                }
            // The key for this case is spelled "re_lc", to match its field, so callers must use
            // that spelling.
            case "re_lc":
                {
                    ss.playSound(re_lc, musicVolume);
                    break;
                }
            case "rs_ld":
                {
                    ss.playSound(rs_ld, musicVolume);
                    break;
                }
            case "rs_jc":
                {
                    ss.playSound(rs_jc, musicVolume);
                    break;
                }
            case "rs_jd":
                {
                    ss.playSound(rs_jd, musicVolume);
                    break;
                }
            case "rs_mc":
                {
                    ss.playSound(rs_mc, musicVolume);
                    break;
                }
            case "rs_md":
                {
                    ss.playSound(rs_md, musicVolume);
                    break;
                }
            case "rs_cc":
                {
                    ss.playSound(rs_cc, musicVolume);
                    break;
                }
            case "rs_cd":
                {
                    ss.playSound(rs_cd, musicVolume);
                    break;
                }
            case "rs_sc":
                {
                    ss.playSound(rs_sc, musicVolume);
                    break;
                }
            case "rs_sd":
                {
                    ss.playSound(rs_sd, musicVolume);
                    break;
                }
            case "rs_hc":
                {
                    ss.playSound(rs_hc, musicVolume);
                    break;
                }
            case "rs_hd":
                {
                    ss.playSound(rs_hd, musicVolume);
                    break;
                }
            case "rs_gc":
                {
                    ss.playSound(rs_gc, musicVolume);
                    break;
                }
            case "rs_gd":
                {
                    ss.playSound(rs_gd, musicVolume);
                    break;
                }
            case "rs_oc":
                {
                    ss.playSound(rs_oc, musicVolume);
                    break;
                }
            case "rs_od":
                {
                    ss.playSound(rs_od, musicVolume);
                    break;
                }

         // CarCtro triggers this case when a car passes close to the player.
         case "sd_xs":
                {
                    ss.playSound(sd_xs, musicVolume);
                    break;
                }

        case "sd_gunshi":
                {
                    ss.playSound(sd_gunshi, musicVolume);
                    break;
                }
            case "sd_dici":
                {
                    ss.playSound(sd_dici, musicVolume);
                    break;
                }

            case "sd_penhuo":
                {
                    ss.playSound(sd_penhuo, musicVolume);
                    break;
                }
            case "sd_shilian":
                {
                    ss.playSound(sd_shilian, musicVolume);
                    break;
                }
        }
    }

}
