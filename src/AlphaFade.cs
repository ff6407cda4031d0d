/*
 * Drives alpha fades for a list of sprites. Each fade entry holds its own renderer, alpha range
 * and timing. FadeIn or FadeOut stamps the start time and raises one flag, and Update then
 * recomputes each flagged entry's alpha from Time.time every frame. Once the elapsed fraction
 * reaches 1, Update pins the end value and clears the flag.
 */
using UnityEngine;

[System.Serializable]
public class fade {
	public int type; //Тип фейда, для спрайтов
	public SpriteRenderer spr; // Спрайт
	public float minVal; //минимальное значение
	/// <summary>
	/// Upper alpha bound. With the default .25, a full fade-in only reaches quarter opacity.
	/// </summary>
	public float maxVal = .25f; // максимальное значение

	public bool fadeIn;
	public bool fadeOut;
	public float startTime;
	public float percentageComplete;
	public float timeSinceStarted; //0.0f
	public float fadeTime = 1f;
}

public class AlphaFade : MonoBehaviour {

	public static AlphaFade current; //Обект

	/// <summary>
	/// Entry count is cached once in Start, and Update and ResetAllFade loop only over that many
	/// entries.
	/// </summary>
	int size = 0; //Длина массива обектов

	public  fade[] _fade;


	void Awake () {
		current = this;
	}

	void Start() {
		size = _fade.GetLength(0); //получение длины массива обектов
	}

	// Update is called once per frame
	void Update () {



		for(int a=0; a < size; a++) {

			if(_fade[a].fadeIn) {

				_fade[a].timeSinceStarted = Time.time - _fade[a].startTime;
				// Fraction of fadeTime elapsed. For example, fadeTime 2 with 1 s elapsed gives
				// 0.5, which is alpha 0.125 with minVal 0 and maxVal .25.
				_fade[a].percentageComplete = _fade[a].timeSinceStarted / _fade[a].fadeTime;

				if(_fade[a].percentageComplete >= 1.0f) {

					_fade[a].fadeIn = false;
					// RGB is always forced to white, so only alpha carries the fade.
					_fade[a].spr.color = new Color(1.0f, 1.0f, 1.0f, _fade[a].maxVal);

				}else{
					_fade[a].spr.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Lerp(_fade[a].minVal, _fade[a].maxVal, _fade[a].percentageComplete)); //Изменить
				}
			}

			if(_fade[a].fadeOut) {

				_fade[a].timeSinceStarted = Time.time - _fade[a].startTime;
				_fade[a].percentageComplete = _fade[a].timeSinceStarted / _fade[a].fadeTime;

				if(_fade[a].percentageComplete >= 1.0f) {
					_fade[a].fadeOut = false;
					_fade[a].spr.color = new Color(1.0f, 1.0f, 1.0f, _fade[a].minVal);
				}else{
					_fade[a].spr.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Lerp(_fade[a].maxVal, _fade[a].minVal, _fade[a].percentageComplete)); //Изменить
				}

			}
		}

	}


	public void FadeOut(float tm, int value) { //Затухание

		_fade[value].startTime = Time.time;
		_fade[value].fadeTime = tm;
		// Clearing the opposite flag stops both branches of Update from writing the same sprite in
		// one frame.
		_fade[value].fadeIn = false;
		_fade[value].fadeOut = true;
	}

	public void FadeIn(float tm, int value) { //Появление

		_fade[value].startTime = Time.time;
		_fade[value].fadeTime = tm;
		_fade[value].fadeOut = false;
		_fade[value].fadeIn = true;
	}

	/// <summary>
	/// Stops any fade on that entry and snaps it straight to minVal. The value argument must be a
	/// valid index into _fade.
	/// </summary>
	public void ResetFade(int value) { //Сброс
		_fade[value].fadeIn = false;
		_fade[value].fadeOut = false;
		_fade[value].spr.color = new Color(1.0f, 1.0f, 1.0f, _fade[value].minVal);
	}

	public void ResetAllFade() { //Сброс

		for(int a=0; a < size; a++) {
			_fade[a].fadeIn = false;
			_fade[a].fadeOut = false;
			_fade[a].spr.color = new Color(1.0f, 1.0f, 1.0f, _fade[a].minVal);
		}

	}
}
