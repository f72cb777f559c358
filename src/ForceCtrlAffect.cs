/*
 * Turns the object into a rolling rigidbody steered by keyboard input. Initial finds or adds a
 * Rigidbody and SphereCollider, gives the collider a new bouncy physic material, and subscribes
 * OnUpdate to the shared Updater. OnUpdate pushes the body relative to the camera's yaw and kicks
 * it upward on Space. ReturnGo destroys both components and unsubscribes, so each Initial pairs
 * with one ReturnGo.
 */
using UnityEngine;
using GS2;
/// <summary>
/// 力控制人物   rigidbody模式
/// </summary>
public class ForceCtrlAffect : AffectBase
{
    public int DownForce = 10;

    public int UpForce = 10;

    /// <summary>
    /// 弹性系数  
    /// </summary>
    public float Bounciness = 0.34f;
    //阻力系数
    public float Drag = 0.1f;

    /// <summary>
    /// Speed at or above which OnUpdate stops adding steering force; filled from the config.
    /// </summary>
    public float MaxVelocity;

    private Rigidbody rb;

    private SphereCollider sc;
    public override void ReturnGo()
    {
        if(rb != null)
        {
            GameObject.Destroy(rb);
        }
        if(sc != null)
        {
            GameObject.Destroy(sc);
        }
        SingletonBehaviour<Updater>.Instance.onUpdate-= OnUpdate;
        base.ReturnGo();
    }
    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        var tmp = cData as ForceCtrlAffectCD;
        if (tmp == null)
        {
            Debug.LogError(" co nfigData 类型不对");
        }
        Bounciness = tmp.Bounciness;
        Drag = tmp.Drag;
        UpForce = tmp.UpForce;
        MaxVelocity = tmp.MaxVelocity;
    }
    public override void Initial(AffectData msg)
    {
        // Reuses components already on the object; ReturnGo destroys them either way.
        rb = GetComponent<Rigidbody>();
        if (rb == null)
        {
            rb = gameObject.AddComponent<Rigidbody>();
        }
        sc = GetComponent<SphereCollider>();
        if (sc == null)
        {
            sc = gameObject.AddComponent<SphereCollider>();
        }

        SingletonBehaviour<Updater>.Instance.onUpdate += OnUpdate;

        // A new material on each Initial keeps these settings off any shared asset; Maximum
        // combine makes contacts use the larger friction and bounce of the two colliders.
        sc.material = new PhysicMaterial();
        sc.material.frictionCombine = PhysicMaterialCombine.Maximum;//摩擦参数　Maximum最大值
        sc.material.bounceCombine = PhysicMaterialCombine.Maximum;
        sc.material.bounciness = Bounciness;
        rb.drag = Drag;
    }

    private void OnUpdate(float dt)
    {
        float v = Input.GetAxis("Vertical");
        // Normalizing keeps diagonal input as strong as straight input. The camera yaw then
        // rotates the input so forward follows the view: pressing forward with the camera turned
        // 90 degrees pushes along world +x.
        Vector3 input = new Vector3(Input.GetAxis("Horizontal"), 0, v).normalized;
        //推力的值根据相机的值适配
        var cameraRotationY =  SingletonBehaviour<GS2Runner>.Instance.MainCamera.transform.rotation.eulerAngles.y;
        Vector3 fPos =  Quaternion.Euler(0, cameraRotationY, 0) * input;
        // The cap only gates new force; bounces or the jump can still carry the body past
        // MaxVelocity. The steering force is a fixed 20 times the input direction.
        if(rb.velocity.magnitude < MaxVelocity)
        {
            rb.AddForce(fPos * 20);
        }
        
        // GetKeyDown is true only on the frame the key goes down, so holding Space gives a single
        // upward push.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            rb.AddForce(Vector3.up * UpForce);
        }
    }
}
