using UnityEngine;

//色
enum CurrentColor { RED, BLUE };
//サウンド用
enum SoundState { NO, NORMAL, FAST, VERYFAST };
