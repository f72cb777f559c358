/*
 * Config data for DeadAttrVHAffect: typeName links it to that affect, and nameAttr names the
 * attribute node to watch.
 */
using UnityEngine;


    public class DeadAttrVHAffectCD : AffectConfigData
    {
        /// <summary>
        /// 指定属性的名称
        /// </summary>
        [Tooltip("指定属性的名称")]
        public string nameAttr;
        public DeadAttrVHAffectCD()
        {
            typeName = "DeadAttrVHAffect";
        }
    }
