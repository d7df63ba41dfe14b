/*
 * Plain data holder for one monster's stats: ID, name, texture number, level, HP and MP, five
 * attributes, and combat values such as attack, defense, hit, evasion and movement. The
 * constructor sets every number to zero and the name to an empty string, so a fresh instance never
 * has a null name.
 */
using UnityEngine;

namespace ObleBex
{
    public class MonsterInfoData   
	{
		/// <summary>
		/// An unsigned 16-bit value, so the range is 0 to 65535. An int source needs an explicit
		/// cast before assignment.
		/// </summary>
		public ushort     MemID;
		public string     MemName;
        public int        MemTextureNumber;
        public int        MemLevel;   
		public int        MemHP;    
		public int        MemMP;    
		public int        MemStr;	    
		public int        MemDex;	    
		public int        MemInt;	    
		public int        MemCon;	    
		public int        MemWis;	    
		public int        MemAtk;	    
        public int        MemDef;	   
		public int        MemCri;	
		public int        MemOp;	   
		public int        MemHit;	    
		public int        MemEva;	    
        public int        MemMov;
        public int        MemAtt;
        public int        MemTargetType;              



        /// <summary>
        /// Every value here already matches the field default except MemName, which would otherwise
        /// be null.
        /// </summary>
        public MonsterInfoData() 
		{
			MemID                                          = 0;                                    
			MemName                                        = string.Empty;                                      
            MemLevel                                       = 0;                                     
            MemTextureNumber                               = 0;                                     
			MemHP                                          = 0;                                  
			MemMP                                          = 0;                                   
			MemStr                                         = 0;                                    
			MemDex                                         = 0;                                
			MemInt                                         = 0;                               
			MemCon                                         = 0;                               
			MemWis                                         = 0;                               
			MemAtk                                         = 0;                               
			MemDef                                         = 0;                               
			MemCri                                         = 0;                               
			MemOp                                          = 0;                                
			MemHit                                         = 0;                               
			MemEva                                         = 0;                               
            MemMov                                         = 0;
            MemAtt                                         = 0;
            MemTargetType                                  = 0;                               
		}

    }
}
