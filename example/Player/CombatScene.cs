using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// The combat library's example: three units on a line, Hero (x 0) and Ally (x 2) of camp Sand
    /// facing right and Monster (x 4) of camp Enemy facing left, each with a body, an edge half a
    /// unit in front (100 points), a detector (range 3) and its buffs (NCProperty). A tap on a unit
    /// steps it one unit forward; the Buff button puts a buff (att=50,0.2 for 2 s) under the Hero.
    /// </summary>
    public static class CombatScene
    {
        public static void Build()
        {
            CombatUnit hero = Unit("Hero", NCamp.CampType.ctSand, 0, 1);
            Unit("Ally", NCamp.CampType.ctSand, 2, 1);
            Unit("Monster", NCamp.CampType.ctEnemy, 4, -1);
            Btn("Buff", Obj("UI"), () => GiveBuff(hero));
        }

        static CombatUnit Unit(string _name, NCamp.CampType _camp, float _x, float _facing)
        {
            CombatUnit unit = Add<CombatUnit>(_name);
            unit.gameObject.AddComponent<NCProperty>();
            unit.Camp = _camp;
            unit.transform.position = new Vector3(_x, 0, 0);
            unit.Step = new Vector3(_facing, 0, 0);
            unit.status = Label("status", unit);
            Add<SphereCollider>("body", unit).gameObject.AddComponent<NCBody>();
            SphereCollider edge = Add<SphereCollider>("edge", unit);
            edge.transform.localPosition = new Vector3(0.5f * _facing, 0, 0);
            edge.gameObject.AddComponent<NCEdge>().Combat = new NCAttData { Point = 100 };
            unit.detector = Add<NCDetector>("detector", unit);
            unit.detector.Range = 3;
            return unit;
        }

        static void GiveBuff(CombatUnit _unit)
        {
            NCBuff buff = Add<NCBuff>("buff", _unit);
            buff.Buff = "att=50,0.2";
            buff.Life = 2;
            buff.gameObject.AddComponent<Text>().text = buff.Buff + " for 2 s";
        }
    }

    /// <summary>
    /// A unit as the combat library's callers hand it in: its camp, HP and defence; its attack is
    /// the edge's points with its buffs' att annex, its defence its own with their denf annex. It
    /// takes every hurt and writes its state and last hurt on its status text.
    /// </summary>
    public class CombatUnit : MonoBehaviour, ICombatOwner, IOwerRequest
    {
        public NCamp.CampType Camp;
        public float HP = 1000;
        public float Denf = 200;
        public Vector3 Step = Vector3.right;
        public Text status;
        public NCDetector detector;
        public string LastHurt = "none";
        private GameObject mTarget;

        public NCamp.CampType OwerCamp { get { return Camp; } }
        public bool OwerLived { get { return HP > 0; } }
        public ICombatOwner Owner { get { return this; } }
        public GameObject TargetGO { get { return mTarget; } }
        public float CombatSkin { get { return 0.5f; } }
        private NCProperty Property { get { return GetComponent<NCProperty>(); } }

        public ICombatOwner GetOwer()
        {
            return this;
        }

        public void QueryTarget(NCTargetMode _tm, NCTargetType _tt)
        {
            ICombatOwner target = detector == null ? null : detector.GetBy(_tm);
            mTarget = target == null ? null : target.gameObject;
        }

        public NCATT QueryATT(NCAttData _attinfo)
        {
            return new NCATT(NCAnnex.NewPoint(_attinfo.Point) + Property[NCAnnexType.att], 0);
        }

        public NCDenf QueryDenf()
        {
            NCDenf denf = new NCDenf();
            denf.denf = NCAnnex.NewPoint(Denf) + Property[NCAnnexType.denf];
            return denf;
        }

        public bool QueryHitSome(MCHurt _hurt, ICombatOwner _who)
        {
            return OwerLived;
        }

        public bool QueryHitedFrom(MCHurt _hurt, ICombatOwner _who)
        {
            HP -= _hurt.HP;
            LastHurt = string.Format(CultureInfo.InvariantCulture, "{0:0.0} from {1}", _hurt.HP, _who == null ? "?" : _who.gameObject.name);
            return true;
        }

        void Awake()
        {
            LateUpdate();
        }

        void OnMouseDown()
        {
            transform.position += Step;
        }

        void LateUpdate()
        {
            QueryTarget(NCTargetMode.tmNearest, NCTargetType.ttTarget);
            status.text = string.Format(CultureInfo.InvariantCulture, "{0} x {1} HP {2:0.0}, buffs att {3}, target {4} | hurt {5}",
                Camp, transform.position.x, HP, Property[NCAnnexType.att], mTarget == null ? "none" : mTarget.name, LastHurt);
        }
    }
}
