/*
 * Builds and runs a vertical stack of rows, each a left and a right platform Block wrapped in a
 * Level, that the player climbs. Init loads resources, registers the singleton and calls
 * InitStage. InitStage sets the start level and the first obstacle level, then calls GenBlock,
 * which appends NUM_BLOCK_STAGE rows and gives each a direction, a texture type, a step timer and
 * maybe an obstacle. The other public methods turn a game level into a list index as
 * level-1-myStartLevel and act on that row. Reset destroys every row and restarts, and Process
 * either extends the stack in the title screen or updates rows near the character.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageManager {

    /// <summary>
    /// Assigned only inside Init, so getInstance returns null until Init has run once.
    /// </summary>
    private static StageManager _instance = null;
    //첫 스테이지 여부
    private bool myInitFlag = false;
    //다음 오브젝트 생성 계층
    private int myNextObsLevel = 0;
    //시작 계층
    private int myStartLevel = 0;
    //튜토리얼 계층
    private int[] myLst_TutorialDir = { 0, 0, 0, 0, -1, 1, -1, 1, 0, 1 };
    								   
    //각각의 블락을 레벨로 접근
    private  List<Level> myLst_Level = new List<Level>();

    //블락 리소스
    private GameObject myObj_BlockRes;
    //고스트
    private GameObject myObj_Ghost = null;
    //생성될 블락의 개수
    int NUM_BLOCK_STAGE = 10;
    //시작할 블락의 개수
    int NUM_INIT_LEVEL = 5;
    /// <summary>
    /// Upper bound, exclusive, for Random.Range(5, NUM_OBS) in InitStage, which gives an offset of
    /// 5 to 7. It is also the base of the gap between obstacles in GenBlock, where the gap is
    /// NUM_OBS minus _maxRange.
    /// </summary>
    int NUM_OBS = 8;
    /// <summary>
    /// Parent transform for every block GenBlock creates. Set in Init, so GenBlock must not run
    /// before Init.
    /// </summary>
    GameObject myRootObj;
    /// <summary>
    /// Indexed as [type, variant]. Type 0 and 1 come from the platform_1_ and platform_2_ images,
    /// and variant 0 to 4 from the suffixes 1 to 5. In this class variant 0 marks a block with an
    /// obstacle, 1 is normal, 2 is set by ChangeSafeBlock and 3 marks a safe row.
    /// </summary>
    Sprite[,] myLst_Tex = new Sprite[2,5];
    /// <summary>
    /// Does no setup of its own; Init does the work and also registers the instance.
    /// </summary>
    public StageManager() {

    }


    public static StageManager getInstance() {
        return _instance;
    }
    //게터/세터
    //안전한 계층 넘버
    public int mySafeLevel {
        // Set by InitStage to the start level. GenBlock makes every row whose level is below
        // mySafeLevel+4 a safe row with no step timer.
        set;get;
    }

    //초기화
    public void Init(GameObject rootObj) {
        // Later calls do nothing, so resources load once and the first stage is built once. Reset
        // is the way to rebuild.
        if(myInitFlag) {
            return;
        }

        // Resources must load before InitStage, since GenBlock reads myLst_Tex and fetches the
        // platform prefab from ResManager by path.
        LoadRes();
        _instance = this;

        myRootObj = rootObj;

        myStartLevel = 0;
        // Starting at level 0 makes InitStage add NUM_INIT_LEVEL to the first obstacle level.
        InitStage(myStartLevel);
        myInitFlag = true;
    }
    void LoadRes() {

        // Prefabs are registered with ResManager under their path strings. GenBlock later fetches
        // the platform prefab with getRef using the same string, so the two paths must match.
        ResManager.getInstance().LoadRes ( "Prefab/Block" );
        ResManager.getInstance().LoadRes ( "Prefab/Block2" );
        ResManager.getInstance().LoadRes ( "Prefab/Flower" );
        ResManager.getInstance().LoadRes ( "Prefab/DefendBlock" );
        ResManager.getInstance().LoadRes( "Prefab/DefendBlock_Lv2");
        ResManager.getInstance().LoadRes ( "Prefab/FireBallTrigger" );
        ResManager.getInstance().LoadRes ( "Prefab/Rock" );
        ResManager.getInstance().LoadRes ( "Prefab/Eff_Die" );
        ResManager.getInstance().LoadRes ( "Prefab/Explode" );
        for(int j = 0; j < 2; j++) {
            for(int i = 1; i <= 5; i++) {
                // Example: j=1 and i=3 load image/platform/platform_2_3 into myLst_Tex[1,2]. The
                // sprites go straight into the array and do not pass through ResManager.
                myLst_Tex[j,i-1] = Resources.Load("image/platform/platform_" + (j+1) +"_" + i, typeof(Sprite)) as Sprite;
            }
        }
        ResManager.getInstance().LoadRes ( "Prefab/platform/platform" );
        ResManager.getInstance().LoadRes ("Prefab/BestRec" );
    }


    //스테이지 생성
    public void InitStage(int level) {
        // mySafeLevel and myStartLevel are both reset here, so every accessor's index
        // level-1-myStartLevel now counts from this level.
        mySafeLevel = level;
        myStartLevel = level;
        // Unity's integer Random.Range excludes its maximum. At level 0 the first obstacle level
        // is 5 plus 5 to 7, so 10 to 12. At level 30 it is 35 to 37.
        if(level == 0)
            myNextObsLevel = NUM_INIT_LEVEL+Random.Range(5, NUM_OBS);
        else
            myNextObsLevel = Random.Range(5, NUM_OBS) + level;

        // Any ghost from the last stage is dropped, and getGhostPos then returns Vector3.zero.
        Object.Destroy(myObj_Ghost);
        myObj_Ghost = null;

        //첫 스테이지 초기화
        GenBlock();
    }
    //block 생성
    public void GenBlock() {
        
        //시작 계층
        int _level = myLst_Level.Count + myStartLevel;
        // _level is the game level of the last stored row, or the start level when the list is
        // empty. The loop scans LIST_DIFF_LEVEL from the end and keeps the last index whose
        // threshold is at most _level+1. If none match, the index stays 0. The whole batch shares
        // this one difficulty index.
        int _diffLevel = 0;
        for(int i = ConstentRes.LIST_DIFF_LEVEL.Length-1; i >= 0;i--) {
            if(_level+1>=ConstentRes.LIST_DIFF_LEVEL[i]) {
                _diffLevel  = i;
                break;
            }
        }
        // Each pass builds one row, and row i of the batch gets game level _level+i+1.
        for(int i = 0; i < NUM_BLOCK_STAGE; i++) {

            //방향
            int _dir = 0;
            
            //        0 : 양방향, -1 : 좌, 1: 우
            //파괴될 확률
            int _death = 20;
            int _curLevel  = _level+i + 1;
            if(_curLevel>=ConstentRes.LEVEL_2 && _curLevel<ConstentRes.LEVEL_3) {
                // _death is the percent chance that a row is open on both sides. Between LEVEL_2
                // and LEVEL_3 it falls linearly: when _curLevel equals LEVEL_CHANGE the result is
                // 100, and at twice LEVEL_CHANGE it is 10. The cast to int truncates.
                float _temp = _curLevel-ConstentRes.LEVEL_CHANGE;
                _death = (int)((ConstentRes.LEVEL_CHANGE-_temp)/ConstentRes.LEVEL_CHANGE * 90 + 10);
            }

            // Tutorial rows take their direction from myLst_TutorialDir by batch position i, not
            // by level.
            if(Game.getInstance().myIsTutorialMode && _curLevel<=ConstentRes.TUT_NUM_LEVEL) {
                _dir = myLst_TutorialDir[i];
            }
            else {
                // Example with _death=20: a roll of 0 to 19 opens both sides, 20 to 59 opens only
                // the left, because 20+(80/2)=60, and 60 to 99 opens only the right.
                int _rand  = Random.Range(0,100);
                if(_rand<_death) {
                    _dir = 0;
                }
                else if(_rand<_death+(100-_death)/2) {
                    _dir = -1;

                }
                else {
                    _dir = 1;
                }
            }

            // Texture type is 0 up to level 200 and 1 from 201 to 400. Above 400 it is 1 when
            // Random.Range(0,2) returns 0, so half the time.
            int _type = 0;
            if(_curLevel<=200) {
            }
            else if(_curLevel<=400) {
                _type = 1;
            }
            else {
                if(Random.Range(0,2)!=1) {
                    _type = 1;
                }
            }


            //블락 생성
            myObj_BlockRes = ResManager.getInstance().getRef("Prefab/platform/platform");
            // Both blocks use the same prefab. The right block sits 200 units right of centre and
            // is mirrored by an x scale of -1. Rows are 240 units apart: when _level+i is 0, y is
            // BASE_TOWER_HEIGHT-60.
            GameObject _myObj_RightBlock= GameObject.Instantiate(myObj_BlockRes);
            _myObj_RightBlock.transform.parent = myRootObj.transform;
            _myObj_RightBlock.transform.localPosition = new Vector3(Util.myReferenceWidth/2+200,(_level+i)*240f + 180f + ConstentRes.BASE_TOWER_HEIGHT - 240f,-0.1f);
            _myObj_RightBlock.transform.localScale = new Vector3(-1,1,1);
            Block _myRightBlock0 = _myObj_RightBlock.GetComponent<Block>();
            //타입에 따른 텍스춰
            _myRightBlock0.Init();
            // Blocks start inactive. Only the side or sides chosen by the direction are switched
            // on below, plus the blocked side between levels 201 and 400.
            _myRightBlock0.setBlockActive(false);
            _myRightBlock0.setType(_type,myLst_Tex[_type, 1]);

            GameObject _myObj_LeftBlock= GameObject.Instantiate(myObj_BlockRes);
            _myObj_LeftBlock.transform.parent = myRootObj.transform;
            _myObj_LeftBlock.transform.localPosition = new Vector3(Util.myReferenceWidth/2-200,(_level+i)*240f + 180f + ConstentRes.BASE_TOWER_HEIGHT - 240f,-0.1f);
            _myObj_LeftBlock.transform.localScale = new Vector3(1,1,1);
            Block _myLeftBlock0 = _myObj_LeftBlock.GetComponent<Block>();
            //타입에 따른 텍스춰

            _myLeftBlock0.Init();
            _myLeftBlock0.setBlockActive(false);
            _myLeftBlock0.setType(_type,myLst_Tex[_type, 1]);
            // Both blocks carry the row's game level, which the later checks read.
            _myLeftBlock0.myLevel = _myRightBlock0.myLevel = _level+i+1;
            Level _lv = new Level(_myObj_LeftBlock,_myObj_RightBlock);
            // myDir is stored before the safe-row change further down, so a two-sided safe row
            // keeps 0 in the Level while the local _dir becomes -2.
            _lv.myDir = _dir;

            // The row's list index is its level-1-myStartLevel, the mapping every accessor below
            // relies on.
            myLst_Level.Add(_lv);

            // The step time grows with the difficulty index and with myTimeLevel. The value -1 is
            // what safe rows, cheat mode and the tutorial use in its place.
            float _myBlockStepTime = ConstentRes.LIST_TIME_STEP[_diffLevel] + Game.getInstance().myTimeLevel * ConstentRes.LEVEL_TIME_EACH;
            // Example after InitStage(0): rows at levels 1, 2 and 3 get variant 3, a timer of -1
            // and, if two-sided, _dir -2. That keeps the two-sided branch from adding a random
            // obstacle.
            if(_myRightBlock0.myLevel<mySafeLevel+4) {
                _myBlockStepTime = -1.0f;
                _myRightBlock0.setType(_type,myLst_Tex[_type,3]);
                _myLeftBlock0.setType(_type,myLst_Tex[_type,3]);
                if(_dir==0) {
                    _dir = -2;
                }
            }
            if(ConstentRes.CHEAT_LEVEL) {
                _myBlockStepTime = -1.0f;
            }

            if(Game.getInstance().myIsTutorialMode) {
                _myBlockStepTime = -1.0f;
            }
            if((_myRightBlock0.myLevel==Game.getInstance().getRecordLevel()) && Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_GAME && !Game.getInstance().myIsTutorialMode && Game.getInstance().getRecordLevel() != 0) {
            }

            //블락 초기화
            if(Game.getInstance().myIsTutorialMode && _curLevel<=ConstentRes.TUT_NUM_LEVEL) {
                            
                // Tutorial rows switch on the sides from the table, each with the same timer,
                // which is -1 because tutorial mode forces it above.
                if(_dir==-1) {
                    _myLeftBlock0.setBlockActive(true);
                    _myLeftBlock0.setTimer(_myBlockStepTime);
                }
                else if(_dir==1) {
                    _myRightBlock0.setBlockActive(true);
                    _myRightBlock0.setTimer(_myBlockStepTime);
                }
                else {
                            
                    _myLeftBlock0.setBlockActive(true);
                    _myLeftBlock0.setTimer(_myBlockStepTime);
                    _myRightBlock0.setBlockActive(true);
                    _myRightBlock0.setTimer(_myBlockStepTime);
                }

                // Obstacles are placed by batch position: the 4th, 7th and 9th rows of the batch
                // get obstacle types 2, 3 and 1.
                if(i==3) {
                    _myRightBlock0.GenObstacle(2);
                    _myRightBlock0.setType(_type,myLst_Tex[_type,0]);
                }
                else if(i==6) {
                    _myLeftBlock0.GenObstacle(3);
                }
                else if(i == 8) {
                    _myRightBlock0.GenObstacle(1);
                }
                // Set to 13 on every tutorial row, so regular obstacles can only appear above
                // level 13.
                myNextObsLevel = 13;
            }
            //갈 수 있는 발판이 하나일떄
            else if(_dir == -1) {
                // Left-only row: only the left block can be stepped on and it gets the step timer.
                _myLeftBlock0.setBlockActive(true);
                _myLeftBlock0.setTimer(_myBlockStepTime);
                // Between levels 201 and 400 the blocked right side is also switched on, but it
                // carries obstacle type 2 and texture variant 0.
                if(_myLeftBlock0.myLevel>200 && _myLeftBlock0.myLevel<=400) {
                    _myRightBlock0.setBlockActive(true);
                    //장애물 확률
                    _myRightBlock0.GenObstacle(2);

                    _myRightBlock0.setType(_type,myLst_Tex[_type,0]);
                }

                //장애물범위
                int _maxRange = 0;
                // _maxRange is (character level % LEVEL_CHANGE)/OBS_LEVEL+1, capped at 3. It stays
                // 0 when there is no character.
                if(Chararacter.getInstance() != null)
                    _maxRange = Chararacter.getInstance().getMyLevel()%ConstentRes.LEVEL_CHANGE/ConstentRes.OBS_LEVEL +1;

                if(_maxRange>3)
                    _maxRange=3;

                // The roll gives types 2 to _maxRange+2, and 2 is turned into 3. With _maxRange 3
                // the results are 3, 3, 4 and 5, so 3 is twice as likely. Above level 400, type 4
                // also becomes 3.
                int _obsType = Random.Range(0,_maxRange + 1)+2;

                if(_obsType==2)
                    _obsType = 3;

                if(_myLeftBlock0.myLevel>400 && _obsType==4) {
                    _obsType = 3;
                }

                // An obstacle goes in only when the row is above myNextObsLevel. The counter then
                // moves up by Random.Range(gap-2, gap), which is gap-2 or gap-1. Example:
                // _maxRange 3 gives a gap of 5, so the counter moves up 3 or 4.
                if(_myLeftBlock0.myLevel>myNextObsLevel) {
                    _myLeftBlock0.GenObstacle(_obsType);
                    if(_obsType==2) {
                        _myLeftBlock0.setType(_type,myLst_Tex[_type,0]);
                    }
                    int _maxGap = NUM_OBS-_maxRange;
                    myNextObsLevel+=Random.Range(_maxGap-2,_maxGap);
                }
            }
            else if(_dir == 1) {
                // Mirror of the left-only branch, for a row open only on the right.
                _myRightBlock0.setBlockActive(true);
                _myRightBlock0.setTimer(_myBlockStepTime);
                
                // These checks read the left block's level, which equals the right block's level
                // set above.
                if(_myLeftBlock0.myLevel>200 && _myLeftBlock0.myLevel<=400) {
                    _myLeftBlock0.setBlockActive(true);
                    //장애물 확률
                    _myLeftBlock0.GenObstacle(2);

                    _myLeftBlock0.setType(_type,myLst_Tex[_type,0]);
                }

                //장애물범위
                int _maxRange = 0;
                if(Chararacter.getInstance() != null)
                    _maxRange = Chararacter.getInstance().getMyLevel()%ConstentRes.LEVEL_CHANGE/ConstentRes.OBS_LEVEL +1;

                if(_maxRange>3)
                    _maxRange=3;

                int _obsType = Random.Range(0,_maxRange + 1)+2;
                if(_obsType==2)
                    _obsType = 3;

                if(_myLeftBlock0.myLevel>400 && _obsType==4) {
                    _obsType = 3;
                }
                if(_myLeftBlock0.myLevel>myNextObsLevel) {
                    _myRightBlock0.GenObstacle(_obsType);
                    if(_obsType==2) {
                        _myRightBlock0.setType(_type,myLst_Tex[_type,0]);
                    }
                    int _maxGap = NUM_OBS-_maxRange;
                    myNextObsLevel+=Random.Range(_maxGap-2,_maxGap);
                }
            }
            else {
                int _rand = Random.Range(0,100);
                _myLeftBlock0.setBlockActive(true);
                _myRightBlock0.setBlockActive(true);
                _myLeftBlock0.setTimer(_myBlockStepTime);
                _myRightBlock0.setTimer(_myBlockStepTime);
                // Two-sided rows above level 20, safe rows aside, get one obstacle of type 1 or 2
                // on a random side with chance 79 in 100; between levels 200 and 399 it is always
                // type 1 and the next obstacle level is not advanced.
                if(_rand>20 && _myLeftBlock0.myLevel>20 && _dir != -2) {
                    // _rand1 below 50 puts the obstacle on the left, otherwise on the right.
                    // Random.Range(1,3) gives type 1 or 2.
                    int _rand1 = Random.Range(0,100);
                    int _obsType = Random.Range(1,3);
                    if(_curLevel>=200 && _curLevel<400) {
                        _obsType = 1;
                    }
                    else {
                        // The counter moves up by 3 to 5.
                        myNextObsLevel += Random.Range(3,6);
                    }

                    if(_rand1<50)
                        _myLeftBlock0.GenObstacle(_obsType);
                    else
                        _myRightBlock0.GenObstacle(_obsType);

                    // A type 2 obstacle also switches that block to texture variant 0, as in the
                    // one-sided branches.
                    if(_obsType==2) {
                        if(_rand1<50)
                            _myLeftBlock0.setType(_type,myLst_Tex[_type,0]);
                        else
                            _myRightBlock0.setType(_type,myLst_Tex[_type,0]);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Builds an obstacle for a row by type: 1 is Flower, 2 and any unlisted type are a DefendBlock
    /// with 1 hp, 4 is a DefendBlock with 2 hp, and 5 is FireBallTrigger. Type 3 spawns nothing;
    /// instead one block gets a short timer and turns red.
    /// </summary>
    void GenObsWithLevel(int level,int typeObs) {
        GameObject _gObs = null;
        // Looks up index level-1 with no myStartLevel offset, so level 1 maps to the first stored
        // row.
        Level _lv = myLst_Level[level-1];

        int _dir = _lv.myDir;
        GameObject _lBlock = _lv.myLeftBlock;
        GameObject _rBlock = _lv.myRightBlock;
        Block _lf0 = _lBlock.GetComponent<Block>();
        Block _rf0 = _rBlock.GetComponent<Block>();


        switch(typeObs) {
        case 1:
            _gObs = GameObject.Instantiate(Resources.Load ("Prefab/Flower")) as GameObject;		//장애물
            break;
        case 2:
            _gObs = GameObject.Instantiate(Resources.Load("Prefab/DefendBlock")) as GameObject;
            DefendBlock _dBlock = _gObs.GetComponent<DefendBlock>();
            _dBlock.setMaxHp(1);
            break;
        case 3:
            _gObs = null;
            break;
        case 4:
            _gObs = GameObject.Instantiate(Resources.Load("Prefab/DefendBlock")) as GameObject;
            DefendBlock _dBlock2 = _gObs.GetComponent<DefendBlock>();
            _dBlock2.setMaxHp(2);
            break;
        case 5:
            _gObs = GameObject.Instantiate(Resources.Load ("Prefab/FireBallTrigger")) as GameObject;
            break;
        default:
            _gObs = GameObject.Instantiate(Resources.Load("Prefab/DefendBlock")) as GameObject;
            DefendBlock _dBlock3 = _gObs.GetComponent<DefendBlock>();
            _dBlock3.setMaxHp(1);
            break;

        }
        if(_gObs!=null) {
            Block _myBlock;
            // On a one-sided row, any type but 2 goes on the open side. Type 2 and two-sided rows
            // pick a side at random: 0 is right and 1 is left.
            if(_dir==-1 && typeObs!=2) {
                _gObs.transform.parent = _lBlock.transform;
                _myBlock = _lBlock.GetComponent<Block>();
            }
            else if(_dir==1 && typeObs!=2) {
                _gObs.transform.parent = _rBlock.transform;
                _myBlock = _rBlock.GetComponent<Block>();

            }
            else {
                int _rand = Random.Range(0,2);
                if(_rand%2==0) {
                    _gObs.transform.parent = _rBlock.transform;
                    _myBlock = _rBlock.GetComponent<Block>();

                }
                else {
                    _gObs.transform.parent = _lBlock.transform;
                    _myBlock = _lBlock.GetComponent<Block>();

                }
            }
            // The obstacle sits 120 units above the origin of its parent block.
            _gObs.transform.localPosition = new Vector3(0,120,0);
            _gObs.transform.localScale = new Vector3(1,1,1);

            // Only DefendBlock obstacles are told which Block holds them.
            DefendBlock _defendBlock = _gObs.GetComponent<DefendBlock>();
            if(_defendBlock != null) {
                _defendBlock.SetParentBlock(_myBlock);
            }
        }
        else {
            // Random.Range(5,11) gives 5 to 10, so the timer is 0.5 to 1.0 seconds.
            float _obsTimeStep = Random.Range(5,11);
            _obsTimeStep /=10.0f;
            if(_dir==-1) {
                _lf0.setTimer(_obsTimeStep);
                _lf0.SetColor(Color.red);
            }
            else if(_dir==1) {
                _rf0.setTimer(_obsTimeStep);
                _rf0.SetColor(Color.red);
            }
            else {
                int _rand = Random.Range(0,2);
                if(_rand%2==0) {
                    _rf0.setTimer(_obsTimeStep);
                    _rf0.SetColor(Color.red);
                }
                else {
                    _lf0.setTimer(_obsTimeStep);
                    _lf0.SetColor(Color.red);
                }
            }
        }
    }
    public void HitDefendBlock(int level, int dir,int dmg) {
        // Level 0 is the ground and has no row, so a hit there is ignored. A dir other than -1 or
        // 1 is also ignored.
        if(level == 0)
            return;
        
        if(dir == -1) {
            myLst_Level[level-1-myStartLevel].myLeftBlockClass.HitDefendBlock(dmg);
        }
        else if(dir == 1) {
            myLst_Level[level-1-myStartLevel].myRightBlockClass.HitDefendBlock(dmg);
        }
    }
    //해당 계층에서 블락에 디딜 수 있는지 확인
    public bool CheckisAbleToStepWithLevel(int level,int dir) {
        // The ground, level 0, can always be stepped on. Any dir other than -1 or 1 returns false.
        if(level==0) {
            return true;
        }
        if(dir == -1) {
            return myLst_Level[level-1-myStartLevel].isLeftStepON();
        }
        else if(dir == 1) {
            return myLst_Level[level-1-myStartLevel].isRightStepON();
        }
        return false;
    }
    public int getBlockStatus(int level,int dir) {
        // There is no level 0 guard here. A dir other than -1 or 1 reports STATUS_SAFE.
        if(dir == -1) {
            return myLst_Level[level-1-myStartLevel].myLeftBlockClass.getStatus();
        }
        if(dir == 1) {
            return myLst_Level[level-1-myStartLevel].myRightBlockClass.getStatus();
        }
        return ConstentRes.STATUS_SAFE;
    }

    //장애물 공격
    public void AttackObstacle(int level,int dir) {
        Level _lv = myLst_Level[level-1-myStartLevel];
        // Any dir other than -1 is treated as right. Inactive blocks are not hit.
        if(dir == -1) {
            if(_lv.myLeftBlock.activeSelf) {
                _lv.myLeftBlockClass.HitObstacle();
            }
        }
        else {
            if(_lv.myRightBlock.activeSelf) {
                _lv.myRightBlockClass.HitObstacle();
            }
        }
    }

    //현재 계층을 반환
    public int getNumLevel() {
        // The highest generated level. Example: start 0 after one GenBlock gives 10.
        return myLst_Level.Count + myStartLevel;
    }

    //재시작
    public void Reset(int level) {
        // The list must be emptied before InitStage, because GenBlock takes the base level from
        // the list's count plus myStartLevel.
        foreach(Level _lv in myLst_Level) {
            _lv.Destory();
        }
        myLst_Level.Clear();
        InitStage(level);
    }

    //Level 얻어오기
    public Level getLevel(int level) {
        int _index = level-1-myStartLevel;
        // Levels at or below myStartLevel return the first stored row.
        if(_index<0)
            _index = 0;
        return myLst_Level[_index];
    }

    //이미 생성된 레벨 들춰보기
    public GameObject getLevelBlock(int level,int dir) {
        // Returns null when the level is past the last generated row or dir is neither -1 nor 1.
        // Lower levels clamp to the first row.
        int _index = level-1-myStartLevel;
        //에러 처리
        if(_index >= myLst_Level.Count)
            return null;

        if(_index<0)
            _index = 0;

        if(dir == -1)
            return myLst_Level[_index].myLeftBlock;
        else if(dir == 1)
            return myLst_Level[_index].myRightBlock;

        return null;
    }

    //잠시 비활성화 되었던 장애물 활성화
    public void ActivateObs(int level,int dir) {

        // Any dir other than -1 or 1 turns the obstacles on for both sides.
        if(dir == -1) {
            myLst_Level[level-1-myStartLevel].myLeftBlockClass.ActivateObs(-1);
        }
        else if(dir == 1) {
            myLst_Level[level-1-myStartLevel].myRightBlockClass.ActivateObs(1);
        }
        else {
            myLst_Level[level-1-myStartLevel].myLeftBlockClass.ActivateObs(-1);
            myLst_Level[level-1-myStartLevel].myRightBlockClass.ActivateObs(1);
        }
    }
    public Obstacle getObsClass(int level,int dir) {
        // Returns null when dir is neither -1 nor 1.
        if(dir == -1) {
            return myLst_Level[level-1-myStartLevel].myLeftBlockClass.myObstacleClass;
        }
        if(dir == 1) {
            return myLst_Level[level-1-myStartLevel].myRightBlockClass.myObstacleClass;
        }
        return null;
    }

    //계층에서 변전소 만들기
    public void ChangeSafeBlock(int level) {

        // One random block of the row gets a 4 second timer and texture variant 2, and loses its
        // obstacle.
        Block _bl = myLst_Level[level-1-myStartLevel].getRandomBlock();
        _bl.setTimer(4.0f);
        _bl.setType(_bl.getType(),myLst_Tex[_bl.getType(),2]);
        _bl.RemoveObstacle();
    }

    //튜토리얼 종료
    public void OffTutorial() {
        // Gives every row its timer back. The difficulty index here comes from the list index i
        // compared against LIST_DIFF_LEVEL.
        for(int i = myLst_Level.Count- 1; i >= 0; i--) {

            //블락 생성 속도 레벨 차이
            int _diffLevel = 0;
            for(int j = ConstentRes.LIST_DIFF_LEVEL.Length-1; j >= 0; j--) {
                if(i>=ConstentRes.LIST_DIFF_LEVEL[j]) {
                    _diffLevel  = j;
                    break;
                }
            }


            Block _lf0 = myLst_Level[i].myLeftBlockClass;
            Block _rf0 = myLst_Level[i].myRightBlockClass;

            //블락이 밟히는 시간
            float _myBlockStepTime = ConstentRes.LIST_TIME_STEP[_diffLevel] + Game.getInstance().myTimeLevel * ConstentRes.LEVEL_TIME_EACH;
            // Blocks with obstacle type 2 keep the timer they already had.
            if(_lf0.getObsType()!=2)
                _lf0.setTimer(_myBlockStepTime);
            if(_rf0.getObsType()!=2)
                _rf0.setTimer(_myBlockStepTime);

        }
    }

    //계층을 파괴
    public void DestoryLevel(int level) {
        //재시작 계층/앞에 있는 계층일 떄 예외처리
        if(level-1-myStartLevel<0)
            return;

        // Does nothing in tutorial mode. Otherwise each block not yet destroyed gets a 0.05 second
        // timer and starts breaking.
        if(Game.getInstance().myIsTutorialMode)
            return;
        Block _lf0 = myLst_Level[level-1-myStartLevel].myLeftBlockClass;
        Block _rf0 = myLst_Level[level-1-myStartLevel].myRightBlockClass;


        if(!_lf0.getIsDestory()) {
            _lf0.setTimer(0.05f);
            _lf0.StartToBreak();
        }
        if(!_rf0.getIsDestory()) {
            _rf0.setTimer(0.05f);
            _rf0.StartToBreak();
        }
    }

    //힌트 고스트
    public Vector3 getGhostPos() {
        // Returns Vector3.zero when there is no ghost, as after any InitStage.
        if(myObj_Ghost == null) {
            return Vector3.zero;
        }
        return myObj_Ghost.transform.localPosition;
    }

    //정상으로 만들기
    public void ReturnToNormalLevel(int level) {
        // The difficulty index comes from the level itself. The result is a normal row: texture
        // variant 1, no obstacles, and a step timer, or -1 under cheat or tutorial mode.
        if(level-1-myStartLevel<0)
            return;
        Block _lf0 = myLst_Level[level-1-myStartLevel].myLeftBlockClass;
        Block _rf0 = myLst_Level[level-1-myStartLevel].myRightBlockClass;

        
        //블락 생성 속도 레벨 차이
        int _diffLevel = 0;
        for(int i = ConstentRes.LIST_DIFF_LEVEL.Length-1; i >= 0; i--) {
            if(level>=ConstentRes.LIST_DIFF_LEVEL[i]) {
                _diffLevel  = i;
                break;
            }
        }

        //블락이 밟히는 시간
        float _myBlockStepTime = ConstentRes.LIST_TIME_STEP[_diffLevel] + Game.getInstance().myTimeLevel * ConstentRes.LEVEL_TIME_EACH;
        if(ConstentRes.CHEAT_LEVEL) {
            _myBlockStepTime = -1.0f;
        }
        if(Game.getInstance().myIsTutorialMode) {
            _myBlockStepTime = -1.0f;
        }
        _lf0.setTimer (_myBlockStepTime);
        _lf0.setType(_lf0.getType(),myLst_Tex[_lf0.getType(),1]);
        _lf0.RemoveObstacle();
        _rf0.setTimer (_myBlockStepTime);
        _rf0.setType(_rf0.getType(),myLst_Tex[_rf0.getType(),1]);
        _rf0.RemoveObstacle();
    }

    //계층을 변전소로 만들기
    public void ChangeSafeLevel(int level) {
        // Gives the row the same look as a generated safe row: both sides active, no obstacle,
        // timer -1. Both blocks take the right block's texture type with variant 3.
        Block _lf0 = myLst_Level[level-1-myStartLevel].myLeftBlockClass;
        Block _rf0 = myLst_Level[level-1-myStartLevel].myRightBlockClass;


        _lf0.setBlockActive (true);
        _lf0.setType(_rf0.getType(),myLst_Tex[_rf0.getType(),3]);
        _lf0.RemoveObstacle();
        _lf0.setTimer (-1.0f);

        _rf0.setBlockActive (true);
        _rf0.setType(_rf0.getType(),myLst_Tex[_rf0.getType(),3]);
        _rf0.RemoveObstacle();
        _rf0.setTimer (-1.0f);
    }
    //계층에서 방해물 제거
    public void DestoryObs(int level,int dir) {
        // dir must be -1 or 1 and the level must already exist, because getLevelBlock returns null
        // otherwise.
        GameObject _oblock = getLevelBlock(level,dir);
        Block _block = _oblock.GetComponent<Block>();
        _block.DestoryObs();
    }

    //밟을 수 있는 발판 하나, 저장
    public int getSafeDir(int level) {
        // Checked in this order: left safe gives -1, right safe gives 1, left dead or fallen gives
        // 1, right dead or fallen gives -1, otherwise 0. When both sides are safe the result is
        // -1.
        Block _lf0 = myLst_Level[level-1-myStartLevel].myLeftBlockClass;
        Block _rf0 = myLst_Level[level-1-myStartLevel].myRightBlockClass;
        if(_lf0.getStatus() == ConstentRes.STATUS_SAFE) {
            return -1;
        }
        else if(_rf0.getStatus() == ConstentRes.STATUS_SAFE) {
            return 1;
        }
        if(_lf0.getStatus() == ConstentRes.STATUS_DIE || _lf0.getStatus() == ConstentRes.STATUS_FALL) {
            return 1;
        }
        else if(_rf0.getStatus() == ConstentRes.STATUS_DIE || _rf0.getStatus() == ConstentRes.STATUS_FALL) {
            return -1;
        }

        return 0;
    }

    //지속적인 갱신
    public void Process(float dt) {

        // In the title screen a new batch is made once the camera is within 960 units, four rows
        // of 240, of the top row's height. This needs at least one row, which Init makes.
        if(Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_TITLE) {
            //이동하면서 계속 갱신
            if(CamControl.getInstance().gameObject.transform.localPosition.y>myLst_Level[myLst_Level.Count-1].myLeftBlock.transform.localPosition.y- 960)
            {
                GenBlock();

            }
            return;
        }


        //리스트에서 전체 뒤지는 것보다는 적당히...
        int _index = Chararacter.getInstance().getMyLevel() - 20  - myStartLevel;
        if(_index<0)
            _index = 0;

        for(int i = _index; i < myLst_Level.Count; i++) {
            myLst_Level[i].Process(dt);
        }
    }


}
