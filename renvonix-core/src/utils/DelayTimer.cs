using System;
using System.Windows.Forms;
using com.objectspace.jgl;

namespace com.renvonix.utils{
	public sealed class DelayTimer{
      // overall structure of this class:
      // This class defines
      //    fields:       delay, timerIsOn, timer, timerHandler, fireOnlyOnce,
      //                    callback, parameter
      //    constructors: DelayTimer(int delay, boolean fireOnlyOnce)
      //    methods:      startTimer(UnaryPredicate callback, Object parameter)
      //                  stopTimer()
      //                  onTimer(Object source, EventArgs e)
      //    properties:   TimerOn
      //                  Delay

	   //private:
		   private int		   delay;
		   private bool		fireOnlyOnce;
		   private bool		timerIsOn;
		   private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();//windows.form
		 private EventHandler			timerHandler;
		   private UnaryPredicate		callback;
		   private object		parameter;

      //
      // constructor:
      //
		   public DelayTimer(int delay, bool fireOnlyOnce){
		 			timerHandler = new EventHandler(onTimer);
		 			this.delay = delay;
		 			this.fireOnlyOnce = fireOnlyOnce;
		 			timerIsOn = false;
					}
      //
      // access methods:
      //

			public bool TimerOn{
				get{
					return timerIsOn;
				}
			}

			public int Delay{
                set
                {
				    this.delay = value;
			    }
			}

      //
      // mutator methods:
      //
      // methods:
      public void startTimer(UnaryPredicate callback, object parameter)
      {
          this.callback = callback;
          this.parameter = parameter;
          timer.Tick -= this.timerHandler;
          timer.Tick += this.timerHandler;
          timer.Interval = this.delay;
          timer.Start();
          this.timerIsOn = true;
      }
      public void stopTimer() {
			timer.Stop();
                                        timer.Tick -= this.timerHandler;
			callback = null;
			parameter = null;
			timerIsOn = false;
		}

      //
      // member methods:
      //
      private void onTimer (object sender, EventArgs e)
      {
          if (this.callback != null){
              callback.execute(parameter);
              if (this.fireOnlyOnce) {
                  stopTimer();
              }
          } else {
              stopTimer();
          }
      }
	}
}
