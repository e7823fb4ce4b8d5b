/*
 * Extension coroutines that move an Animation clip by hand: they stop its own playback with speed
 * 0, then each frame change AnimationState.normalizedTime, call Sample and wait for the end of the
 * frame. The overloads that take a player number from 1 to 4 share static per-player fields:
 * animSpeedN scales each step, leftFramesN counts down what is left, and brakerN lets PlayContinue
 * cut short a Play or PlayP running for the same player. PlayTimescale and Reverse follow real
 * time instead, so they keep moving while Time.timeScale is 0.
 */
using System.Collections;
using UnityEngine;
using System;

internal static class AnimationExtensions {

	/// <summary>
	/// Plays the animation with given name from current position
	/// </summary>
	/// <param name="animation">Animation.</param>
	/// <param name="clipName">Clip name.</param>
	/// <param name="numberOfFrames">Number of frames.</param>
	/// <param name="frameCount">Frame count.</param>
	public static IEnumerator Play( this Animation animation, string clipName,  float numberOfFrames, float frameCount) {
		// This overload moves one frame out of frameCount per tick, so numberOfFrames is also the
		// most ticks it runs.
		AnimationState _currState = animation[clipName];

		float counter = 0;
		int step = 1;

		bool loop = _currState.wrapMode == WrapMode.Loop ? true : false;

		// Speed 0 stops Unity from advancing the clip itself, so only the normalizedTime steps
		// below move it; a playing animation is left untouched.
		if( !animation.isPlaying ) {
			animation[clipName].speed = 0;
			animation.Play( clipName );
		}

		// A negative count plays the same number of frames backwards.
		if( numberOfFrames < 0 ) {
			step = -1;
			numberOfFrames = -numberOfFrames;
		}

		while( counter < numberOfFrames ) {

			// With frameCount 240, each tick adds 1/240 of the clip, so 60 ticks move it a quarter
			// of its length.
			_currState.normalizedTime += 1.0f / frameCount * step;
			// A clip that does not loop stops at its end or start and leaves the loop early, so
			// fewer ticks than numberOfFrames may pass.
			if( _currState.normalizedTime > 1 ) {
				if( loop ) {
					_currState.normalizedTime -= 1; //continue from 0
				} else {
					_currState.normalizedTime = 1;
					break;
				}
			}
			if( _currState.normalizedTime < 0 ) {
				if( loop ) {
					_currState.normalizedTime = 1 + _currState.normalizedTime; //continue from 1
				} else {
					_currState.normalizedTime = 0;
					break;
				}
			}

			animation.Sample();
			yield return new WaitForEndOfFrame();
			counter++;
		}

		//check overflow
		if( _currState.normalizedTime > 1 ) {
			_currState.normalizedTime -= 1;
		}
		if( _currState.normalizedTime < 0 ) {
			_currState.normalizedTime = 1 + _currState.normalizedTime;
		}
		yield return null;
	}


	/// <summary>
	/// Number of ticks each player run aims for: speed is count / 250, so counter reaches the count
	/// after about 250 ticks, whatever the count.
	/// </summary>
	public static float totalFramesPlay = 250;

	/// <summary>
	/// Per-player step scale. Play sets it from the requested count, PlayP sets it for players 2 to
	/// 4, and PlayContinue uses whatever value is stored.
	/// </summary>
	public static float animSpeed1 = 1;
	public static float animSpeed2 = 1;
	public static float animSpeed3 = 1;
	public static float animSpeed4 = 1;

	public static int generalSpeed = 1;

	/// <summary>
	/// Remaining count per player, set to the signed numberOfFrames and lowered by animSpeedN on
	/// each tick.
	/// </summary>
	public static float leftFrames1 = 0;
	public static float leftFrames2 = 0;
	public static float leftFrames3 = 0;
	public static float leftFrames4 = 0;

	/// <summary>
	/// Set by PlayContinue to stop a Play or PlayP loop for that player at its next check; Play and
	/// PlayP clear it when they start, and PlayContinue clears it when it ends.
	/// </summary>
	public static bool braker1 = false;
	public static bool braker2 = false;
	public static bool braker3 = false;
	public static bool braker4 = false;


	/// <summary>
	/// extension
	/// </summary>
	/// <param name="animation">Animation.</param>
	/// <param name="clipName">Clip name.</param>
	/// <param name="numberOfFrames">Number of frames.</param>
	/// <param name="frameCount">Frame count.</param>
	/// <param name="player">Player.</param>
	public static IEnumerator Play( this Animation animation, string clipName, float numberOfFrames, float frameCount, bool speedUp, bool doubleSpeed, Action<bool> onComplete, int player) {

		// Reset on each call, so a changed value does not carry into this run's speed.
		totalFramesPlay = 250;

		AnimationState _currState = animation[clipName];
		// The speed is a size: a negative count plays backwards through step below.
		float numFram = Mathf.Abs(numberOfFrames);


		// With numberOfFrames 50, animSpeed1 becomes 50/250 = 0.2; each tick moves 0.2 frame and
		// adds 0.2 to counter, so after 250 ticks the clip has moved 50 frames.
		if( player == 1 ) {
			animSpeed1 = numFram/totalFramesPlay;
			braker1 = false;
		}

		if( player == 2 ) {
			animSpeed2 = numFram/totalFramesPlay;
			braker2 = false;
		}

		if( player == 3 ) {
			animSpeed3 = numFram/totalFramesPlay;
			braker3 = false;
		}

		if( player == 4 ) {
			animSpeed4 = numFram/totalFramesPlay;
			braker4 = false;
		}


		float counter = 0;
		float frames = 1;
		int step = 1;

		bool loop = _currState.wrapMode == WrapMode.Loop ? true : false;

		// Stored before the sign is removed below, so a backwards run starts from a negative
		// value.
		if( player == 1 )
			leftFrames1 = numberOfFrames;

		if( player == 2 )
			leftFrames2 = numberOfFrames;

		if( player == 3 )
			leftFrames3 = numberOfFrames;

		if( player == 4 )
			leftFrames4 = numberOfFrames;


		if( !animation.isPlaying ) {
			animation[clipName].speed = 0;
			animation.Play( clipName );
		}

		if( numberOfFrames < 0 ) {
			step = -1;
			numberOfFrames = -numberOfFrames;
		}



		while( counter < numberOfFrames ) {


			// Checked before each step; after a break the wrap check and onComplete still run.
			if( braker1 && player == 1 )
				break;

			if( braker2 && player == 2 )
				break;

			if( braker3 && player == 3 )
				break;

		
			if( braker4 && player == 4 )
				break;


		
			// frames multiplies the per-tick step and is compared with counter, which is in count
			// units, not ticks; without speedUp it stays 1.
			if( speedUp ) {
				
				// With numberOfFrames 30, the ending test counter > 30 - 34 is already true at
				// counter 0, so frames is 0.8 from the first tick and the ease-in never applies.
				if (counter < 5) {
					frames = 0.5f;
				} else if (counter < 10) {
					frames = 0.75f;
				} else if (counter < 20) {
					frames = 0.9f;
				} else {
					frames = 1;
				}
			
				// This chain eases the last 34 counter units down to 0.8, then 0.6, then 0.3, and
				// keeps the ease-in above for the first 20.
				if (counter > numberOfFrames - 8) {
					frames = 0.3f;
				} else if (counter > numberOfFrames - 18) {
					frames = 0.6f;
				} else if (counter > numberOfFrames - 34) {
					frames = 0.8f;
				} else if (counter >= 20) {
					frames = 1f;
				}
			}
		
			// Scaling by the player's speed spreads the whole count over about totalFramesPlay
			// ticks.
			if( player == 1 )
				frames *= animSpeed1;

			if( player == 2 )
				frames *= animSpeed2;

			if( player == 3 )
				frames *= animSpeed3;

			if( player == 4 )
				frames *= animSpeed4;


		

			// Per tick the clip moves frames / frameCount of its length: 0.2 / 240 for the
			// 50-frame example at full ease.
			_currState.normalizedTime += frames / frameCount * step;
			if( _currState.normalizedTime > 1 ) {
				if( loop ) {
					_currState.normalizedTime -= 1; //continue from 0
				} else {
					_currState.normalizedTime = 1;
					break;
				}
			}
			if( _currState.normalizedTime < 0 ) {
				if( loop ) {
					_currState.normalizedTime = 1 + _currState.normalizedTime; //continue from 1
				} else {
					_currState.normalizedTime = 0;
					break;
				}
			}



			animation.Sample();
			yield return new WaitForEndOfFrame();	

			// counter grows by the player's speed, not by 1, which ties the number of ticks to
			// totalFramesPlay rather than to the count.
			if( player == 1 )
				counter += animSpeed1;
			if( player == 2 )
				counter += animSpeed2;
			if( player == 3 )
				counter += animSpeed3;
			if( player == 4 )
				counter += animSpeed4;

			if( player == 1 )
				leftFrames1 -= animSpeed1;

			if( player == 2 )
				leftFrames2 -= animSpeed2;

			if( player == 3 )
				leftFrames3 -= animSpeed3;

			if( player == 4 )
				leftFrames4 -= animSpeed4;
		}

		//check overflow
		if( _currState.normalizedTime > 1 ) {
			_currState.normalizedTime -= 1;
		}
		if( _currState.normalizedTime < 0 ) {
			_currState.normalizedTime = 1 + _currState.normalizedTime;
		}
		yield return null;


		// Called with true whether the loop ran to its count or was stopped by a break.
		if (onComplete != null)
			onComplete(true);
	}

	/// <summary>
	/// Works like the player overload of Play, but leaves totalFramesPlay as it is and, for player
	/// 1, uses the stored animSpeed1 instead of computing it from the count.
	/// </summary>
	public static IEnumerator PlayP( this Animation animation, string clipName, float numberOfFrames, float frameCount, bool speedUp, bool doubleSpeed, Action<bool> onComplete, int player) {

		AnimationState _currState = animation[clipName];
		float numFram = Mathf.Abs(numberOfFrames);
		if( player == 1 )
			braker1 = false;

		if( player == 2 ) {
			animSpeed2 = numFram/totalFramesPlay;
			braker2 = false;
		}

		if( player == 3 ) {
			animSpeed3 = numFram/totalFramesPlay;
			braker3 = false;
		}

		if( player == 4 ) {
			animSpeed4 = numFram/totalFramesPlay;
			braker4 = false;
		}


		float counter = 0;
		float frames = 1;
		int step = 1;

		bool loop = _currState.wrapMode == WrapMode.Loop ? true : false;

		if( player == 1 )
			leftFrames1 = numberOfFrames;

		if( player == 2 )
			leftFrames2 = numberOfFrames;

		if( player == 3 )
			leftFrames3 = numberOfFrames;

		if( player == 4 )
			leftFrames4 = numberOfFrames;


		if( !animation.isPlaying ) {
			animation[clipName].speed = 0;
			animation.Play( clipName );
		}

		if( numberOfFrames < 0 ) {
			step = -1;
			numberOfFrames = -numberOfFrames;
		}



		while( counter < numberOfFrames ) {


			// The same braker check as in Play, so PlayContinue can stop this run too.
			if( braker1 && player == 1 )
				break;

			if( braker2 && player == 2 )
				break;

			if( braker3 && player == 3 )
				break;


			if( braker4 && player == 4 )
				break;



			if( speedUp ) {

				if (counter < 5) {
					frames = 0.5f;
				} else if (counter < 10) {
					frames = 0.75f;
				} else if (counter < 20) {
					frames = 0.9f;
				} else {
					frames = 1;
				}

				if (counter > numberOfFrames - 8) {
					frames = 0.3f;
				} else if (counter > numberOfFrames - 18) {
					frames = 0.6f;
				} else if (counter > numberOfFrames - 34) {
					frames = 0.8f;
				} else if (counter >= 20) {
					frames = 1f;
				}
			}

			if( player == 1 )
				frames *= animSpeed1;

			if( player == 2 )
				frames *= animSpeed2;

			if( player == 3 )
				frames *= animSpeed3;

			if( player == 4 )
				frames *= animSpeed4;




			_currState.normalizedTime += frames / frameCount * step;
			if( _currState.normalizedTime > 1 ) {
				if( loop ) {
					_currState.normalizedTime -= 1; //continue from 0
				} else {
					_currState.normalizedTime = 1;
					break;
				}
			}
			if( _currState.normalizedTime < 0 ) {
				if( loop ) {
					_currState.normalizedTime = 1 + _currState.normalizedTime; //continue from 1
				} else {
					_currState.normalizedTime = 0;
					break;
				}
			}



			animation.Sample();
			yield return new WaitForEndOfFrame();	

			if( player == 1 )
				counter += animSpeed1;
			if( player == 2 )
				counter += animSpeed2;
			if( player == 3 )
				counter += animSpeed3;
			if( player == 4 )
				counter += animSpeed4;

			// The countdown follows counter, so leftFrames plus counter stays at the starting
			// count for forward runs.
			if( player == 1 )
				leftFrames1 -= animSpeed1;

			if( player == 2 )
				leftFrames2 -= animSpeed2;

			if( player == 3 )
				leftFrames3 -= animSpeed3;

			if( player == 4 )
				leftFrames4 -= animSpeed4;
		}

		//check overflow
		if( _currState.normalizedTime > 1 ) {
			_currState.normalizedTime -= 1;
		}
		if( _currState.normalizedTime < 0 ) {
			_currState.normalizedTime = 1 + _currState.normalizedTime;
		}
		yield return null;


		if (onComplete != null)
			onComplete(true);
	}

	/// <summary>
	/// Seeks to frame startFrame, then plays numberOfFrames from there. For example, startFrame 120 with
	/// frameCount 240 starts at normalizedTime 0.5.
	/// </summary>
	public static IEnumerator PlayContinue( this Animation animation,  string clipName, float startFrame, float numberOfFrames, float frameCount, bool speedUp, bool doubleSpeed, Action<bool> onComplete, int player) {

		// Raises the player's braker first so a running Play or PlayP for that player stops at its
		// next check; this loop does not check the flag itself.
		if( player == 1 )
			braker1 = true;

		if( player == 2 )
			braker2 = true;

		if( player == 3 )
			braker3 = true;
		
		if( player == 4 )
			braker4 = true;

		AnimationState _currState = animation[clipName];

		if( animation.IsPlaying(clipName) )
			animation.Play(clipName);
			
		float counter = 0;
		float frames = 1;
		int step = 1;

		bool loop = _currState.wrapMode == WrapMode.Loop ? true : false;

		if( player == 1 )
			leftFrames1 = numberOfFrames;

		if( player == 2 )
			leftFrames2 = numberOfFrames;

		if( player == 3 )
			leftFrames3 = numberOfFrames;

		if( player == 4 )
			leftFrames4 = numberOfFrames;


		// The start position is written before and again after Play, so the loop begins at
		// startFrame / frameCount whatever Play does to the time.
		_currState.normalizedTime = startFrame/frameCount;

		animation[clipName].speed = 0;
		animation.Play( clipName );

		_currState.normalizedTime = startFrame/frameCount;


		if( numberOfFrames < 0 ) {
			step = -1;
			numberOfFrames = -numberOfFrames;
		}



		while( counter < numberOfFrames ) {


		

			if( speedUp ) {

				if (counter < 5) {
					frames = 0.5f;
				} else if (counter < 10) {
					frames = 0.75f;
				} else if (counter < 20) {
					frames = 0.9f;
				} else {
					frames = 1;
				}

				if (counter > numberOfFrames - 8) {
					frames = 0.3f;
				} else if (counter > numberOfFrames - 18) {
					frames = 0.6f;
				} else if (counter > numberOfFrames - 34) {
					frames = 0.8f;
				} else if (counter >= 20) {
					frames = 1f;
				}
			}

			// Uses the speed stored by the last Play or PlayP for this player; with the starting
			// value 1, each tick moves one whole frame.
			if( player == 1 )
				frames *= animSpeed1;

			if( player == 2 )
				frames *= animSpeed2;

			if( player == 3 )
				frames *= animSpeed3;

			if( player == 4 )
				frames *= animSpeed4;




			_currState.normalizedTime += frames / frameCount * step;
			if( _currState.normalizedTime > 1 ) {
				if( loop ) {
					_currState.normalizedTime -= 1; //continue from 0
				} else {
					_currState.normalizedTime = 1;
					break;
				}
			}
			if( _currState.normalizedTime < 0 ) {
				if( loop ) {
					_currState.normalizedTime = 1 + _currState.normalizedTime; //continue from 1
				} else {
					_currState.normalizedTime = 0;
					break;
				}
			}



			animation.Sample();
			yield return new WaitForEndOfFrame();	

			if( player == 1 )
				counter += animSpeed1;
			if( player == 2 )
				counter += animSpeed2;
			if( player == 3 )
				counter += animSpeed3;
			if( player == 4 )
				counter += animSpeed4;


			if( player == 1 )
				leftFrames1 -= animSpeed1;

			if( player == 2 )
				leftFrames2 -= animSpeed2;

			if( player == 3 )
				leftFrames3 -= animSpeed3;

			if( player == 4 )
				leftFrames4 -= animSpeed4;
		}

		//check overflow
		if( _currState.normalizedTime > 1 ) {
			_currState.normalizedTime -= 1;
		}
		if( _currState.normalizedTime < 0 ) {
			_currState.normalizedTime = 1 + _currState.normalizedTime;
		}
		yield return null;

		// onComplete runs before the braker is cleared, so the flag stays raised while the
		// callback runs.
		if (onComplete != null)
			onComplete(true);

		// Clearing the flag lets later runs for this player continue past their checks.
		if( player == 1 )
			braker1 = false;

		if( player == 2 )
			braker2 = false;

		if( player == 3 )
			braker3 = false;

		if( player == 4 )
			braker4 = false;
	}

	/// <summary>
	/// Steps the animation with given name forward by skipFrames per frame
	/// </summary>
	/// <param name="animation">Animation.</param>
	/// <param name="clipName">Clip name.</param>
	/// <param name="numberOfFrames">Number of frames.</param>
	public static IEnumerator Play2( this Animation animation, string clipName,  int numberOfFrames, int skipFrames ) {
		// Moves skipFrames per tick against a fixed clip length of 240 frames and always wraps at
		// either end, whatever the wrap mode.
		AnimationState _currState = animation[clipName];

		float counter = 0;
		int step = 1;
		if( numberOfFrames < 0 ) {
			step = -1;
			numberOfFrames = -numberOfFrames;
		}

		// Stops before a full skip would pass the count: with count 10 and skip 4, two steps bring
		// counter to 8, because 8 + 4 is not below 10.
		while( counter + skipFrames < numberOfFrames ) {
			_currState.normalizedTime += (float) skipFrames / 240 * step;
			if( _currState.normalizedTime > 1 ) {
				_currState.normalizedTime = _currState.normalizedTime - 1; //continue from 0
			}
			if( _currState.normalizedTime < 0 ) {
				_currState.normalizedTime = 1 + _currState.normalizedTime; //continue from 1
			}
			animation.Sample();
			yield return new WaitForEndOfFrame();
			counter += skipFrames;
		}

		// The remainder, here 10 - 8 = 2 frames, is added in one last step so the total matches
		// the count.
		_currState.normalizedTime += ( numberOfFrames - counter ) / 240 * step;
		if( _currState.normalizedTime > 1 ) {
			_currState.normalizedTime = _currState.normalizedTime - 1;
		}
		if( _currState.normalizedTime < 0 ) {
			_currState.normalizedTime = 1 + _currState.normalizedTime;
		}
		yield return null;
	}

	/// <summary>
	/// Plays the animation with given name in normal direction
	/// </summary>
	/// <param name="animation">Animation.</param>
	/// <param name="clipName">Clip name.</param>
	/// <param name="useTimeScale">If <code>true</code> Unity API propagates Time.timeScale.</param>
	/// <param name="onComplete">Method will be called at the end with true.</param>
	public static IEnumerator PlayTimescale (this Animation animation, string clipName, bool useTimeScale, Action<bool> onComplete) {
		// With useTimeScale false, the clip follows Time.realtimeSinceStartup and keeps moving
		// while Time.timeScale is 0; otherwise Play is called and the coroutine ends at once
		// without calling onComplete.
		if (!useTimeScale) {
			AnimationState _currState = animation[clipName];

			bool isPlaying = true;
			float _startTime = 0f;
			float _progressTime = 0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float deltaTime = 0f;

			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;
			while (isPlaying) {
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;

				_progressTime += deltaTime;
				// For a clip of length 2 s, 0.5 s of real time gives normalizedTime 0.25.
				_currState.normalizedTime = _progressTime / _currState.length;
				animation.Sample();
				// A looping clip restarts from 0 and drops the overshoot; any other clip stops
				// after the frame that reached its length.
				if (_progressTime >= _currState.length) {
					if (_currState.wrapMode != WrapMode.Loop) {
						isPlaying = false;
					} else {
						_progressTime = 0.0f;
					}
				}

				yield return new WaitForEndOfFrame();
			}

			yield return null;

			if (onComplete != null)
				onComplete(true);
		} else {
			animation.Play(clipName);
		}
	}

	/// <summary>
	/// Plays the animation with given name in reverse direction
	/// AnimationState.speed = -1.0f and AnimationState.normalizedTime = 1.0f must be set before calling this method
	/// </summary>
	/// <param name="animation">Animation.</param>
	/// <param name="clipName">Clip name.</param>
	/// <param name="useTimeScale">If <code>true</code> Unity API propagates Time.timeScale.</param>
	/// <param name="onComplete">Method will be called at the end with true.</param>
	public static IEnumerator Reverse (this Animation animation, string clipName, bool useTimeScale, Action<bool> onComplete) {
		// Only the real-time path does any work; with useTimeScale true, the coroutine does
		// nothing and never calls onComplete.
		if (!useTimeScale) {
			AnimationState _currState = animation[clipName];

			bool isPlaying = true;
			float _progressTime = 0.0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float deltaTime = 0f;

			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;
			while (isPlaying) {
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;

				_progressTime += deltaTime;
				// Each frame plays the clip, samples it at the computed time and stops it again,
				// so the pose comes from Sample and not from the clip running on its own.
				animation.Play(clipName);
				// Counts down from the end: for a clip of length 1 s, 0.25 s of real time gives
				// normalizedTime 0.75.
				_currState.normalizedTime = 1.0f - _progressTime / _currState.length;
				animation.Sample();
				animation.Stop();
				if (_progressTime >= _currState.length) {
					if (_currState.wrapMode != WrapMode.Loop) {
						isPlaying = false;
					} else {
						_progressTime = 0.0f;
					}
				}

				yield return new WaitForEndOfFrame();
			}

			yield return null;

			if (onComplete != null)
				onComplete(true);
		}
	}
}
