/*
 * Holds four non-negative integer sides. The property setters reject values below zero with
 * ArgumentOutOfRangeException. The four-argument constructor and SetMargin write the fields
 * directly without that check. The TypeConverter attribute routes designer and string conversion
 * through MarginConverter, which uses the order Top, Right, Bottom, Left.
 */
namespace BraleTra
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;

	[TypeConverter( typeof( Design.MarginConverter ) )]
	public class Margin
	{
		private int  m_Left = 0;
		private int  m_Right = 0;
		private int  m_Top = 0;			
		private int  m_Bottom = 0;
		

		/// <summary>
		/// All four sides start at zero, matching the default value each property declares.
		/// </summary>
		public Margin()
		{
			m_Left = 0;
			m_Right = 0;
			m_Top = 0;
			m_Bottom = 0;
		}

		/// <summary>
		/// The parameters are ordered left, right, top, bottom, which differs from
		/// MarginConverter's Top, Right, Bottom, Left string order, and they are stored without the
		/// zero check.
		/// </summary>
		public Margin( int left, int right, int top, int bottom)
		{
			m_Left = left;
			m_Right = right;
			m_Top = top;
			m_Bottom = bottom;
		}

		#region Properties

		[Category("Appearance")]
		[DefaultValue( 0 )]
		[Description("The bottom margin.")]
        [NotifyParentProperty(true)]
        public int Bottom
		{
			get
			{
				return m_Bottom;
			}
			set
			{
				// Zero is allowed and only negative values throw, so Bottom = 0 succeeds and
				// Bottom = -1 throws.
				if( value < 0 )
				{
					throw new ArgumentOutOfRangeException( "The Bottom margin must be greater than or equal to zero." );
				}
				m_Bottom = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue( 0 )]
		[Description("The left margin.")]
        [NotifyParentProperty(true)]
        public int Left
		{
			get
			{
				return m_Left;
			}
			set
			{
				if( value < 0 )
				{
					throw new ArgumentOutOfRangeException( "The Left margin must be greater than or equal to zero." );
				}
				m_Left = value;
			}
		}
		
		[Category("Appearance")]
		[DefaultValue( 0 )]
		[Description("The right margin.")]
        [NotifyParentProperty(true)]
        public int Right
		{
			get
			{
				return m_Right;
			}
			set
			{
				if( value < 0 )
				{
					throw new ArgumentOutOfRangeException( "The Right margin must be greater than or equal to zero." );
				}
				m_Right = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue( 0 )]
		[Description("The top margin.")]
        [NotifyParentProperty(true)]
        public int Top
		{
			get
			{
				return m_Top;
			}
			set
			{
				if( value < 0 )
				{
					throw new ArgumentOutOfRangeException( "The Top margin must be greater than or equal to zero." );
				}
				m_Top = value;
			}
		}
		#endregion


		/// <summary>
		/// Assigns one value to all four sides at once, bypassing the property setters'
		/// negative-value check.
		/// </summary>
		public void SetMargin(int value)
		{
			m_Top = value;
			m_Right = value;
			m_Bottom = value;
			m_Left = value;
		}
	}
}
