/*
 * Reads the input once per Update and raises C# events. Both move events go out every frame, even
 * at 0, with the axis value in x for horizontal and y for vertical. The Action and Fire1 events go
 * out only on the frames GetButtonDown or GetButtonUp report a change. An event with no subscriber
 * is skipped.
 */
using UnityEngine;

public delegate void ButtonHandler( object sender );

public delegate void MoveHandler( object sender, GST_EventArgs e );

/// <summary>
/// Turns the axes and buttons into events: both moves every frame, the buttons when they change.
/// </summary>
public class GST_Input : MonoBehaviour
{
	//PUBLIC

	public event ButtonHandler		ActionButton;

	public event ButtonHandler		ActionButtonRelease;

	public event ButtonHandler		FireButton;

	public event ButtonHandler		StopFireButton;

	public event MoveHandler		HorizontalMove;

	public event MoveHandler		VerticalMove;


	//METHODS

	private void Update()
	{
		if ( HorizontalMove != null )
		{
			HorizontalMove( this, new GST_EventArgs( new Vector3( Input.GetAxis( "Horizontal" ), 0, 0 ) ) );
		}

		if ( VerticalMove != null )
		{
			VerticalMove( this, new GST_EventArgs( new Vector3( 0, Input.GetAxis( "Vertical" ), 0 ) ) );
		}

		RaiseButton( Input.GetButtonDown( "Action" ), ActionButton );
		RaiseButton( Input.GetButtonUp( "Action" ), ActionButtonRelease );
		RaiseButton( Input.GetButtonDown( "Fire1" ), FireButton );
		RaiseButton( Input.GetButtonUp( "Fire1" ), StopFireButton );
	}


	private void RaiseButton( bool _bChanged, ButtonHandler _handler )
	{
		if ( _bChanged && _handler != null )
		{
			_handler( this );
		}
	}
}
