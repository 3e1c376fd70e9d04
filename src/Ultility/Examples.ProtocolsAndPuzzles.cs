/*
 * Builds the text of example models as plain strings for a model checker that reads `#define`,
 * `channel` and `#assert` lines. Each public method fills a fresh StringBuilder one line at a time
 * and returns the whole text, so calls share no state and can run in any order. Two builders take
 * an integer that is spliced straight into a `#define`: the channel capacity of the two ABP models
 * and the number of discs in the Hanoi model. The Hanoi builder calls two private helpers that
 * unroll loops into the initial disc assignments and the goal condition. The light-control and
 * Rubik's cube builders take no input and always return the same text.
 */
using System;
using System.Text;

namespace PAT.PAR.Ultility
{
    public partial class Examples
    {
        /// <summary>
        /// Returns a fixed model with four parts: a light driven by button and dimmer messages, the
        /// button actions, a motion detector and a room controller. It ends with deadlock,
        /// divergence, invariant, liveness and reachability checks.
        /// </summary>
        public static string LoadLightControlSystem()
        {
            StringBuilder content = new StringBuilder();

            content.AppendLine("//Light Control System");
            content.AppendLine("");

            // `dim` is bounded to 0..100. Every value the model writes into it (0, 100, and 50
            // from the controller) lies inside that range.
            content.AppendLine("var dim : {0..100};");
            content.AppendLine("var on = false;");
            // The three channels have capacity 0, so a send such as `button!1` can only happen
            // together with a matching receive in another process.
            content.AppendLine("channel button 0;");
            content.AppendLine("channel dimmer 0;");
            content.AppendLine("channel motion 0;");
            content.AppendLine("");

            content.AppendLine("//the button class");
            // Each action sets `on` and `dim` in the same event, so the pair moves together: on
            // with 100, or off with 0. This is the pairing that `inv` below checks.
            content.AppendLine("TurningOn = turnOn{on=true;dim=100} -> Skip;");
            content.AppendLine("TurningOff = turnOff{on=false;dim=0} -> Skip;");
            content.AppendLine("");

            content.AppendLine("//the light class");
            // The branch depends on `dim`, not on `on`. For example, after a dimmer message sets
            // dim to 50, the next push takes TurningOff. `atomic` keeps the receive and the chosen
            // action together as one step.
            content.AppendLine("ButtonPushing = atomic{button?1 ->");
            content.AppendLine("       if (dim > 0) {");
            content.AppendLine("               TurningOff");
            content.AppendLine("       }");
            content.AppendLine("       else {");
            content.AppendLine("               TurningOn");
            content.AppendLine("       }};");
            content.AppendLine("");
            // `setdim` writes the received value into `dim` and leaves `on` as it was. Goals
            // `goal1` and `goal2` ask which `on` value can go with dim 50.
            content.AppendLine("DimChange = atomic{dimmer?n -> setdim{dim = n} -> Skip};");
            content.AppendLine("");
            // The light takes one button or dimmer message, then recurses to wait for the next.
            content.AppendLine("ControlledLight = (ButtonPushing [] DimChange); ControlledLight;");
            content.AppendLine("");

            content.AppendLine("//the motion detector");
            // The detector sends on `motion` only when its state changes: 1 on entering User, 0 on
            // leaving it. A repeated `move` or `nomove` just lets one time unit pass with
            // `Wait[1]`.
            content.AppendLine("NoUser = move -> motion!1 -> User [] nomove -> Wait[1]; NoUser;");
            content.AppendLine("User = nomove -> motion!0 -> NoUser [] move -> Wait[1]; User;");
            content.AppendLine("MotionDetector = NoUser;");
            content.AppendLine("");

            content.AppendLine("//the room controller");
            // Ready waits for motion, pushes the button and enters On. In On, Regular keeps
            // sending dimmer 50 until `motion?0` interrupts it.
            content.AppendLine("Ready = motion?1 -> button!1 -> On;");
            content.AppendLine("Regular = adjust -> dimmer!50 -> Regular;");
            content.AppendLine("On = Regular interrupt motion?0 -> OnAgain;");
            // After motion stops, renewed motion within 20 time units returns to On. Otherwise Off
            // pushes the button again and the controller goes back to Ready.
            content.AppendLine("OnAgain = (motion?1 -> On) timeout[20] Off;");
            content.AppendLine("Off = button!1 ->> Ready;");
            content.AppendLine("Controller = Ready;");
            content.AppendLine("");

            content.AppendLine("//the system");
            // The three processes are interleaved with `|||` and interact only through the
            // capacity-0 channels, so each message joins one sender step with one receiver step.
            content.AppendLine("System = MotionDetector ||| ControlledLight ||| Controller;");
            content.AppendLine("");
            
            content.AppendLine("#assert System deadlockfree;");
            content.AppendLine("#assert System divergencefree;");
            content.AppendLine("");

            // `inv` holds when `on` is true with a positive `dim`, or `on` is false with `dim`
            // zero. `[]inv` asserts this in every reachable state.
            content.AppendLine("#define inv ((on && dim > 0) || (!on && dim == 0));");
            content.AppendLine("#assert System |= []inv;");
            content.AppendLine("");

            // Asserts that every `turnOn` event is eventually followed by a `turnOff` event.
            content.AppendLine("#assert System |= [](turnOn -> <> turnOff);");
            content.AppendLine("");

            // Asks whether a state with the light off at dim 50 can be reached. This can only
            // happen if a dimmer message changes `dim` while `on` is false.
            content.AppendLine("#define goal1  (!on && dim == 50);");
            content.AppendLine("#assert System reaches goal1;");
            content.AppendLine("");

            // Asks whether the light can be on at dim 50, which needs a dimmer message after
            // TurningOn has set dim to 100.
            content.AppendLine("#define goal2  (on && dim == 50);");
            content.AppendLine("#assert System reaches goal2;");

            return content.ToString();
        }


        /// <summary>
        /// Returns an alternating-bit protocol model with an untimed timer process. `N` is written
        /// verbatim as the capacity of channels `c` and `d`, with no range check; for example, N=3
        /// yields `#define CHANNELSIZE 3;`.
        /// </summary>
        public static string LoadABPSystem(int N)
        {
            StringBuilder content = new StringBuilder();

            content.AppendLine("//=======================Model Details===========================");
            content.AppendLine("#define CHANNELSIZE " + N + ";");
            content.AppendLine("");
            content.AppendLine("channel c CHANNELSIZE; //unreliable channel.");
            content.AppendLine("channel d CHANNELSIZE; //perfect channel.");
            content.AppendLine("channel tmr 0; //a synchronous channel between sender and timer, which is used to implement premature timeout.");
            content.AppendLine("");
            
            // Each round the sender either puts its bit on `c` or takes `lost`, which sends
            // nothing and so models a lost message. Either way it then starts the timer with
            // `tmr!1`.
            content.AppendLine("Sender(alterbit) = (c!alterbit -> Skip [] lost -> Skip);");
            content.AppendLine("                                  tmr!1 -> Wait4Response(alterbit);");
            content.AppendLine("");
            
            // A matching acknowledgement stops the timer with `tmr!0` and flips the bit
            // (`1-alterbit` maps 0 to 1 and 1 to 0). A stale bit is ignored and waiting continues,
            // while `tmr?2` from the timer resends the same bit.
            content.AppendLine("Wait4Response(alterbit) = (d?x -> ifa (x==alterbit) {");
            content.AppendLine("                                      tmr!0 -> Sender(1-alterbit)");
            content.AppendLine("                                  } else {");
            content.AppendLine("                                      Wait4Response(alterbit)");
            content.AppendLine("                                  })");
            content.AppendLine("                          [] tmr?2 -> Sender(alterbit);");
            content.AppendLine("");
            
            // The receiver acknowledges on `d` only the bit it expects, then flips its
            // expectation. A repeated old bit is dropped without a reply.
            content.AppendLine("Receiver(alterbit) = c?x -> ifa (x==alterbit) {");
            content.AppendLine("                                 d!alterbit -> Receiver(1-alterbit)");
            content.AppendLine("                            } else {");
            content.AppendLine("                                 Receiver(alterbit)");
            content.AppendLine("                            };");
            content.AppendLine("");
            
            // Once started, the timer either receives the cancel `tmr?0` or offers the timeout
            // `tmr!2`. No time is modelled, so the timeout may win at any point before the cancel.
            content.AppendLine("Timer = tmr?1 -> (tmr?0 -> Timer [] tmr!2 -> Timer);");
            content.AppendLine("");
            
            // Sender and receiver both start expecting bit 0. The timer has no state apart from
            // its place in the loop above.
            content.AppendLine("ABP = Sender(0) ||| Receiver(0) ||| Timer;");
            content.AppendLine("");
            
            content.AppendLine("#assert ABP deadlockfree;");
            // Asserts that `lost` happens infinitely often on every run.
            content.AppendLine("#assert ABP |= []<> lost;");

            return content.ToString();
        }

        /// <summary>
        /// Returns a timed alternating-bit model. Here the separate timer is replaced by
        /// `deadline[TO]` and `Wait[TO]` with TO fixed at 2, and `N` again sets the channel
        /// capacity verbatim.
        /// </summary>
        public static string LoadABPTimedSystem(int N)
        {
            StringBuilder content = new StringBuilder();
            content.AppendLine("//=======================Model Details===========================");
            content.AppendLine("#define CHANNELSIZE " + N + ";");
            content.AppendLine("#define TO 2;");
            content.AppendLine("channel c CHANNELSIZE; //unreliable channel.");
            content.AppendLine("channel d CHANNELSIZE; //perfect channel.");
            content.AppendLine("");

            // After sending or losing the bit, the sender offers two branches. One waits for the
            // matching acknowledgement within TO and then continues with the flipped bit. The
            // other lets TO pass and resends the same bit.
            content.AppendLine("Sender(alterbit) = (c!alterbit -> Skip [] lost -> Skip);");
            content.AppendLine("                   ((Wait4Response(alterbit) deadline[TO]; Sender(1-alterbit))");
            content.AppendLine("                   [] ");
            content.AppendLine("                   (Wait[TO]; Sender(alterbit)));");
            content.AppendLine("");

            content.AppendLine("Wait4Response(alterbit) = d?x -> if (x!=alterbit) {Wait4Response(alterbit)}; ");
            content.AppendLine("");

            content.AppendLine("Receiver(alterbit) = c?x ->");
            content.AppendLine("                     if (x==alterbit) {");
            content.AppendLine("                           d!alterbit -> Receiver(1-alterbit)");
            content.AppendLine("                     } else {");
            content.AppendLine("                           Receiver(alterbit)");
            content.AppendLine("                     };");
            content.AppendLine("");

            // Only two processes are composed here, because timing is carried by the sender's own
            // `deadline` and `Wait`.
            content.AppendLine("ABP = Sender(0) ||| Receiver(0);");
            content.AppendLine("");

            content.AppendLine("#assert ABP deadlockfree;");
            content.AppendLine("#assert ABP |= []<> lost;");


            return content.ToString();

        }


        /// <summary>
        /// Returns a Towers of Hanoi model with `n` discs. Each column array is used from index 1
        /// to N (hence N+1 entries), and `size[k]` (k = 1..3) is the height of column k, so
        /// `columnk[size[k]]` is its top disc.
        /// </summary>
        public static string LoadHanoiTower(int n)
        {

            StringBuilder content = new StringBuilder();
            content.AppendLine("#define N " + n + ";");
            content.AppendLine("var column1[N+1];");
            content.AppendLine("var column2[N+1];");
            content.AppendLine("var column3[N+1];");
            content.AppendLine("var size[4];");
            content.AppendLine();

            // Puts every disc on column 1 in one initial event. For n=3 the helper yields
            // `column1[1]=3;column1[2]=2;column1[3]=1;`, so the largest disc sits at the bottom.
            content.AppendLine("Init()=ini{size[1]=N;size[2]=0;size[3]=0;" + HanoiTowerFill(1,n) + "}->Skip;");

            // A move is allowed when the source column is non-empty and either its top disc is
            // smaller than the destination's top disc or the destination is empty. The five moves
            // that follow use the same pattern with the column numbers swapped.
            content.AppendLine("Move1To2()=if((size[1] > 0&&column1[size[1]]<column2[size[2]])||(size[1] >0&&size[2]==0))");
            content.AppendLine("\t{");
            // The order of updates matters. The destination height is raised first, so the copy
            // lands in the new top slot, and the source height is lowered last. For example, with
            // size[1]=3 and size[2]=0, disc column1[3] goes into column2[1], and the sizes become
            // 2 and 1.
            content.AppendLine("\t\tmove.1.2{size[2]=size[2]+1;column2[size[2]]=column1[size[1]];size[1]=size[1]-1;}->Skip");
            content.AppendLine("\t};");

            content.AppendLine("Move1To3()=if((size[1] > 0&&column1[size[1]]<column3[size[3]])||(size[1] >0&&size[3]==0))");
            content.AppendLine("\t{");
            content.AppendLine("\t\tmove.1.3{size[3]=size[3]+1;column3[size[3]]=column1[size[1]];size[1]=size[1]-1;}->Skip");
            content.AppendLine("\t};");

            content.AppendLine("Move2To1()=if((size[2] > 0&&column2[size[2]]<column1[size[1]])||(size[2] >0&&size[1]==0))");
            content.AppendLine("\t{");
            content.AppendLine("\t\tmove.2.1{size[1]=size[1]+1;column1[size[1]]=column2[size[2]];size[2]=size[2]-1;}->Skip");
            content.AppendLine("\t};");

            content.AppendLine("Move2To3()=if((size[2] > 0&&column2[size[2]]<column3[size[3]])||(size[2] >0&&size[3]==0))");
            content.AppendLine("\t{");
            content.AppendLine("\t\tmove.2.3{size[3]=size[3]+1;column3[size[3]]=column2[size[2]];size[2]=size[2]-1;}->Skip");
            content.AppendLine("\t};");

            content.AppendLine("Move3To1()=if((size[3] > 0&&column3[size[3]]<column1[size[1]])||(size[3] >0&&size[1]==0))");
            content.AppendLine("\t{");
            content.AppendLine("\t\tmove.3.1{size[1]=size[1]+1;column1[size[1]]=column3[size[3]];size[3]=size[3]-1;}->Skip");
            content.AppendLine("\t};");



            content.AppendLine("Move3To2()=if((size[3] >0&&column3[size[3]]<column2[size[2]])||(size[3] >0&&size[2]==0))");
            content.AppendLine("\t{");
            content.AppendLine("\t\tmove.3.2{size[2]=size[2]+1;column2[size[2]]=column3[size[3]];size[3]=size[3]-1;}->Skip");
            content.AppendLine("\t};");

            // Offers the six guarded moves as one choice. System1 repeats the choice forever after
            // Init has run once.
            content.AppendLine("Move()=\tMove1To2()[]Move1To3()[]Move2To1()[]Move2To3()[]Move3To1()[]Move3To2();");

            content.AppendLine("System()=Init();System1();");
            content.AppendLine("System1()=Move();System1();");
            // The goal is the full stack rebuilt on column 3. For n=2 it expands to
            // `(column3[1]==2&&column3[2]==1)`.
            content.AppendLine("#define goal (" + HanoiTowerGoal(3, n) + ");");
            content.AppendLine("#assert System() reaches goal;");




            return content.ToString();
        }

        /// <summary>
        /// Unrolls the initial stack into assignments. Slot i gets disc N+1-i, so slot 1 holds N
        /// and slot N holds 1. For N of 0 or less the loop does not run and the result is empty, so
        /// Init only sets the sizes.
        /// </summary>
        private static string HanoiTowerFill(int column, int N)
        {
            string v = string.Empty;
            for (int i = 1; i <= N; i++)
            {
                v = v + "column" + column + "[" + i + "]=" + (N + 1 - i) + ";";
            }

            return v;
        }

        /// <summary>
        /// Builds the goal the same way as the fill, but with `==` tests joined by `&amp;&amp;`.
        /// </summary>
        private static string HanoiTowerGoal(int column, int N)
        {
            string v = string.Empty;
            for (int i = 1; i <= N; i++)
            {
                v = v +"column" + column + "[" + i + "]==" + (N + 1 - i) + "&&";
            }
            
            // Every term ends in a digit, so TrimEnd removes only the trailing `&&` after the last
            // term. For N of 0 or less the string stays empty and the goal becomes `()`.
            v = v.TrimEnd('&'); 
            return v;
        }


        /// <summary>
        /// Returns a fixed Rubik's cube model. The 54 stickers are held in array `Cubix` using the
        /// index layout drawn in the comment block at the end of the text, colours are the numbers
        /// 1 to 6, and the model asks whether a sequence of turns reaches a solved cube.
        /// </summary>
        public static string LoadRubiksCube()
        {
            StringBuilder content = new StringBuilder();

            content.AppendLine("#define white 1;");
            content.AppendLine("#define yellow 2;");
            content.AppendLine("#define red 3;");
            content.AppendLine("#define blue 4;");
            content.AppendLine("#define green 5;");
            content.AppendLine("#define orange 6;");
            content.AppendLine("");

            content.AppendLine("//this model models the initial configuration ");
            // Both arrays start with the same 54 values. Each turn writes only the cells it
            // changes into `CubixPrime`, so every other cell must already match `Cubix` when a
            // turn begins.
            content.AppendLine("var Cubix = [\t\t\tblue, \tyellow, blue, ");
            content.AppendLine("\t\t\t\t\t\tgreen, \tgreen, \tgreen,");
            content.AppendLine("\t\t\t\t\t\tred, \tyellow, yellow,");
            content.AppendLine("red, \tblue, \tgreen,\twhite,\tred,\torange,\tblue,\torange,\torange,");
            content.AppendLine("blue, \tblue, \tblue,\torange,\torange,\twhite,\torange,\twhite,\tred,");
            content.AppendLine("orange, blue, \twhite,\torange,\twhite,\tred,\tyellow,\tred,\tyellow,");
            content.AppendLine("\t\t\t\t\t\tgreen, \tgreen, \twhite, ");
            content.AppendLine("\t\t\t\t\t\tyellow, yellow, white,");
            content.AppendLine("\t\t\t\t\t\twhite, \tyellow, blue,");
            content.AppendLine("\t\t\t\t\t\tyellow, white, \tred, ");
            content.AppendLine("\t\t\t\t\t\tred, \tred, \tgreen,");
            content.AppendLine("\t\t\t\t\t\tgreen, \torange, green];");
            content.AppendLine("var CubixPrime = [\t\tblue, \tyellow, blue, ");
            content.AppendLine("\t\t\t\t\t\tgreen, \tgreen, \tgreen,");
            content.AppendLine("\t\t\t\t\t\tred, \tyellow, yellow,");
            content.AppendLine("red, \tblue, \tgreen,\twhite,\tred,\torange,\tblue,\torange,\torange,");
            content.AppendLine("blue, \tblue, \tblue,\torange,\torange,\twhite,\torange,\twhite,\tred,");
            content.AppendLine("orange, blue, \twhite,\torange,\twhite,\tred,\tyellow,\tred,\tyellow,");
            content.AppendLine("\t\t\t\t\t\tgreen, \tgreen, \twhite, ");
            content.AppendLine("\t\t\t\t\t\tyellow, yellow, white,");
            content.AppendLine("\t\t\t\t\t\twhite, \tyellow, blue,");
            content.AppendLine("\t\t\t\t\t\tyellow, white, \tred, ");
            content.AppendLine("\t\t\t\t\t\tred, \tred, \tgreen,");
            content.AppendLine("\t\t\t\t\t\tgreen, \torange, green];");
            content.AppendLine("");

            // Every turn reads only from `Cubix` and writes only to `CubixPrime`, so no source
            // cell is overwritten before it is read, and then it assigns `Cubix = CubixPrime`.
            // Here the 3x3 block 0..8 rotates around cell 4, and the row band moves in 4-cycles.
            // For example, 12 goes to 9, 15 to 12, 53 to 15 and 9 to 53, because the cells 51..53
            // are read in reverse order.
            content.AppendLine("LeftTop() = turn_top_row_left{");
            content.AppendLine("\t\t\t\t//the top face");
            content.AppendLine("\t\t\t\tCubixPrime[0] = Cubix[6]; CubixPrime[1] = Cubix[3];\tCubixPrime[2] = Cubix[0];");
            content.AppendLine("\t\t\t\tCubixPrime[3] = Cubix[7]; CubixPrime[5] = Cubix[1]; CubixPrime[6] = Cubix[8];");
            content.AppendLine("\t\t\t\tCubixPrime[7] = Cubix[5]; CubixPrime[8] = Cubix[2];");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[9] = Cubix[12]; CubixPrime[10] = Cubix[13];");
            content.AppendLine("\t\t\t\tCubixPrime[11] = Cubix[14]; CubixPrime[12] = Cubix[15];");
            content.AppendLine("\t\t\t\tCubixPrime[13] = Cubix[16]; CubixPrime[14] = Cubix[17];");
            content.AppendLine("\t\t\t\tCubixPrime[15] = Cubix[53]; CubixPrime[16] = Cubix[52];");
            content.AppendLine("\t\t\t\tCubixPrime[17] = Cubix[51]; CubixPrime[51] = Cubix[11];");
            content.AppendLine("\t\t\t\tCubixPrime[52] = Cubix[10]; CubixPrime[53] = Cubix[9];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            // Moves only the middle band, cells 18..26 together with 48..50, in the same reversed
            // pattern as the top row. No 3x3 block rotates, so the turn has just 12 assignments.
            content.AppendLine("LeftMiddle() = turn_middle_row_left{");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[18] = Cubix[21]; CubixPrime[19] = Cubix[22];");
            content.AppendLine("\t\t\t\tCubixPrime[20] = Cubix[23]; CubixPrime[21] = Cubix[24];");
            content.AppendLine("\t\t\t\tCubixPrime[22] = Cubix[25]; CubixPrime[23] = Cubix[26];");
            content.AppendLine("\t\t\t\tCubixPrime[24] = Cubix[50]; CubixPrime[25] = Cubix[49];");
            content.AppendLine("\t\t\t\tCubixPrime[26] = Cubix[48]; CubixPrime[48] = Cubix[20];");
            content.AppendLine("\t\t\t\tCubixPrime[49] = Cubix[19]; CubixPrime[50] = Cubix[18];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");

            // Rotates the block 36..44 around cell 40 and shifts the band 27..35 together with
            // 45..47, again reading the 45..47 cells in reverse.
            content.AppendLine("LeftBottom() = turn_bottom_row_left{");
            content.AppendLine("\t\t\t\t//the bottom face");
            content.AppendLine("\t\t\t\tCubixPrime[36] = Cubix[38]; CubixPrime[37] = Cubix[41];\tCubixPrime[38] = Cubix[44];");
            content.AppendLine("\t\t\t\tCubixPrime[39] = Cubix[37]; CubixPrime[41] = Cubix[43]; CubixPrime[42] = Cubix[36];");
            content.AppendLine("\t\t\t\tCubixPrime[43] = Cubix[39]; CubixPrime[44] = Cubix[42];");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[27] = Cubix[30]; CubixPrime[28] = Cubix[31];");
            content.AppendLine("\t\t\t\tCubixPrime[29] = Cubix[32]; CubixPrime[30] = Cubix[33];");
            content.AppendLine("\t\t\t\tCubixPrime[31] = Cubix[34]; CubixPrime[32] = Cubix[35];");
            content.AppendLine("\t\t\t\tCubixPrime[33] = Cubix[47]; CubixPrime[34] = Cubix[46];");
            content.AppendLine("\t\t\t\tCubixPrime[35] = Cubix[45]; CubixPrime[45] = Cubix[29];");
            content.AppendLine("\t\t\t\tCubixPrime[46] = Cubix[28]; CubixPrime[47] = Cubix[27];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");

            // Rotates the block 9..29 around cell 19 and cycles the column 0, 3, 6 through 12, 21,
            // 30, then 36, 39, 42, then 45, 48, 51, and back to 0, 3, 6.
            content.AppendLine("LeftUp() = turn_left_column_up{");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[9] = Cubix[11]; CubixPrime[10] = Cubix[20];\tCubixPrime[11] = Cubix[29];");
            content.AppendLine("\t\t\t\tCubixPrime[18] = Cubix[10]; CubixPrime[20] = Cubix[28]; CubixPrime[27] = Cubix[9];");
            content.AppendLine("\t\t\t\tCubixPrime[28] = Cubix[18]; CubixPrime[29] = Cubix[27];");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[0] = Cubix[12]; CubixPrime[3] = Cubix[21];");
            content.AppendLine("\t\t\t\tCubixPrime[6] = Cubix[30]; CubixPrime[12] = Cubix[36];");
            content.AppendLine("\t\t\t\tCubixPrime[21] = Cubix[39]; CubixPrime[30] = Cubix[42];");
            content.AppendLine("\t\t\t\tCubixPrime[36] = Cubix[45]; CubixPrime[39] = Cubix[48];");
            content.AppendLine("\t\t\t\tCubixPrime[42] = Cubix[51]; CubixPrime[45] = Cubix[0];");
            content.AppendLine("\t\t\t\tCubixPrime[48] = Cubix[3]; CubixPrime[51] = Cubix[6];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");

            // Cycles the middle column with no block rotation. For example, 13 goes to 1, 37 to
            // 13, 46 to 37 and 1 to 46, and the cells 4 and 22, 40 and 49 move the same way.
            content.AppendLine("MiddleUp() = turn_middle_column_up{");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[1] = Cubix[13]; CubixPrime[4] = Cubix[22];");
            content.AppendLine("\t\t\t\tCubixPrime[7] = Cubix[31]; CubixPrime[13] = Cubix[37];");
            content.AppendLine("\t\t\t\tCubixPrime[22] = Cubix[40]; CubixPrime[31] = Cubix[43];");
            content.AppendLine("\t\t\t\tCubixPrime[37] = Cubix[46]; CubixPrime[40] = Cubix[49];");
            content.AppendLine("\t\t\t\tCubixPrime[43] = Cubix[52]; CubixPrime[46] = Cubix[1];");
            content.AppendLine("\t\t\t\tCubixPrime[49] = Cubix[4]; CubixPrime[52] = Cubix[7];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");

            // Rotates the block 15..35 around cell 25 and cycles the column 2, 5, 8 through 14,
            // 23, 32, then 38, 41, 44, then 47, 50, 53.
            content.AppendLine("RightUp() = turn_right_column_up{");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[15] = Cubix[33]; CubixPrime[16] = Cubix[24];\tCubixPrime[17] = Cubix[15];");
            content.AppendLine("\t\t\t\tCubixPrime[24] = Cubix[34]; CubixPrime[26] = Cubix[16]; CubixPrime[33] = Cubix[35];");
            content.AppendLine("\t\t\t\tCubixPrime[34] = Cubix[26]; CubixPrime[35] = Cubix[17];");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[2] = Cubix[14]; CubixPrime[5] = Cubix[23];");
            content.AppendLine("\t\t\t\tCubixPrime[8] = Cubix[32]; CubixPrime[14] = Cubix[38];");
            content.AppendLine("\t\t\t\tCubixPrime[23] = Cubix[41]; CubixPrime[32] = Cubix[44];");
            content.AppendLine("\t\t\t\tCubixPrime[38] = Cubix[47]; CubixPrime[41] = Cubix[50];");
            content.AppendLine("\t\t\t\tCubixPrime[44] = Cubix[53]; CubixPrime[47] = Cubix[2];");
            content.AppendLine("\t\t\t\tCubixPrime[50] = Cubix[5]; CubixPrime[53] = Cubix[8];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");

            // Rotates the block 45..53 around cell 49 and moves the stickers along the outer edges
            // 0..2, 17/26/35, 42..44 and 9/18/27.
            content.AppendLine("LeftBack() = turn_back_left{");
            content.AppendLine("\t\t\t\t//the bottom face");
            content.AppendLine("\t\t\t\tCubixPrime[51] = Cubix[53]; CubixPrime[52] = Cubix[50];\tCubixPrime[53] = Cubix[47];");
            content.AppendLine("\t\t\t\tCubixPrime[48] = Cubix[52]; CubixPrime[50] = Cubix[46]; CubixPrime[45] = Cubix[51];");
            content.AppendLine("\t\t\t\tCubixPrime[46] = Cubix[48]; CubixPrime[47] = Cubix[45];");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[0] = Cubix[17]; CubixPrime[1] = Cubix[26];");
            content.AppendLine("\t\t\t\tCubixPrime[2] = Cubix[35]; CubixPrime[17] = Cubix[44];");
            content.AppendLine("\t\t\t\tCubixPrime[26] = Cubix[43]; CubixPrime[35] = Cubix[42];");
            content.AppendLine("\t\t\t\tCubixPrime[44] = Cubix[27]; CubixPrime[43] = Cubix[18];");
            content.AppendLine("\t\t\t\tCubixPrime[42] = Cubix[9]; CubixPrime[27] = Cubix[0];");
            content.AppendLine("\t\t\t\tCubixPrime[18] = Cubix[1]; CubixPrime[9] = Cubix[2];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");
            // The middle slice parallel to the previous turn cycles cells 3..5, 16/25/34, 39..41
            // and 10/19/28, with no block rotation. This turn also moves the cells 4 and 19 that
            // `check` below compares.
            content.AppendLine("LeftMiddleBack() = turn_middle_back_left{");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[3] = Cubix[16]; CubixPrime[4] = Cubix[25];");
            content.AppendLine("\t\t\t\tCubixPrime[5] = Cubix[34]; CubixPrime[16] = Cubix[41];");
            content.AppendLine("\t\t\t\tCubixPrime[25] = Cubix[40]; CubixPrime[34] = Cubix[39];");
            content.AppendLine("\t\t\t\tCubixPrime[41] = Cubix[28]; CubixPrime[40] = Cubix[19];");
            content.AppendLine("\t\t\t\tCubixPrime[39] = Cubix[10]; CubixPrime[28] = Cubix[3];");
            content.AppendLine("\t\t\t\tCubixPrime[19] = Cubix[4]; CubixPrime[10] = Cubix[5];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");

            // Rotates the block 12..32 around cell 22 and moves the edge cells 6..8, 15/24/33,
            // 36..38 and 11/20/29.
            content.AppendLine("LeftFrontBack() = turn_front_back_left{");
            content.AppendLine("\t\t\t\t//the front face");
            content.AppendLine("\t\t\t\tCubixPrime[12] = Cubix[14]; CubixPrime[13] = Cubix[23];\tCubixPrime[14] = Cubix[32];");
            content.AppendLine("\t\t\t\tCubixPrime[21] = Cubix[13]; CubixPrime[23] = Cubix[31]; CubixPrime[30] = Cubix[12];");
            content.AppendLine("\t\t\t\tCubixPrime[31] = Cubix[21]; CubixPrime[32] = Cubix[30];");
            content.AppendLine("\t\t\t\t//the side face");
            content.AppendLine("\t\t\t\tCubixPrime[6] = Cubix[15]; CubixPrime[7] = Cubix[24];");
            content.AppendLine("\t\t\t\tCubixPrime[8] = Cubix[33]; CubixPrime[15] = Cubix[38];");
            content.AppendLine("\t\t\t\tCubixPrime[24] = Cubix[37]; CubixPrime[33] = Cubix[36];");
            content.AppendLine("\t\t\t\tCubixPrime[38] = Cubix[29]; CubixPrime[37] = Cubix[20];");
            content.AppendLine("\t\t\t\tCubixPrime[36] = Cubix[11]; CubixPrime[29] = Cubix[6];");
            content.AppendLine("\t\t\t\tCubixPrime[20] = Cubix[7]; CubixPrime[11] = Cubix[8];");
            content.AppendLine("\t\t\t\tCubix = CubixPrime;");
            content.AppendLine("\t\t\t} -> Game();");
            content.AppendLine("");
            // `Game` offers all nine turns as a choice, and each turn recurses back into `Game`,
            // so any sequence of turns can be explored.
            content.AppendLine("Game() = LeftTop() [] ");
            content.AppendLine("\t\tLeftMiddle() []");
            content.AppendLine("\t\tLeftBottom() []");
            content.AppendLine("\t\tLeftUp() []");
            content.AppendLine("\t\tMiddleUp() []");
            content.AppendLine("\t\tRightUp() []");
            content.AppendLine("\t\tLeftBack() []");
            content.AppendLine("\t\tLeftMiddleBack() []");
            content.AppendLine("\t\tLeftFrontBack(); ");
            content.AppendLine("\t\t");
            // The cube is solved when the nine cells of each face hold one colour. The faces are
            // 0..8; 9..11, 18..20, 27..29; 12..14, 21..23, 30..32; 15..17, 24..26, 33..35; 36..44;
            // and 45..53.
            content.AppendLine("#define goal Cubix[0] == Cubix[1] && Cubix[1] == Cubix[2] && Cubix[2] == Cubix[3] && ");
            content.AppendLine("\t\t\t Cubix[3] == Cubix[4] && Cubix[4] == Cubix[5] && Cubix[5] == Cubix[6] &&   ");
            content.AppendLine("\t\t\t Cubix[6] == Cubix[7] && Cubix[7] == Cubix[8] &&   ");
            content.AppendLine("\t\t\t Cubix[9] == Cubix[10] && Cubix[10] == Cubix[11] && Cubix[11] == Cubix[18] && ");
            content.AppendLine("\t\t\t Cubix[18] == Cubix[19] && Cubix[19] == Cubix[20] && Cubix[20] == Cubix[27] &&   ");
            content.AppendLine("\t\t\t Cubix[27] == Cubix[28] && Cubix[28] == Cubix[29] &&\t\t\t ");
            content.AppendLine("\t\t\t Cubix[12] == Cubix[13] && Cubix[13] == Cubix[14] && Cubix[14] == Cubix[21] && ");
            content.AppendLine("\t\t\t Cubix[21] == Cubix[22] && Cubix[22] == Cubix[23] && Cubix[23] == Cubix[30] &&   ");
            content.AppendLine("\t\t\t Cubix[30] == Cubix[31] && Cubix[31] == Cubix[32] &&\t\t\t ");
            content.AppendLine("\t\t\t Cubix[15] == Cubix[16] && Cubix[16] == Cubix[17] && Cubix[17] == Cubix[24] && ");
            content.AppendLine("\t\t\t Cubix[24] == Cubix[25] && Cubix[25] == Cubix[26] && Cubix[26] == Cubix[33] &&   ");
            content.AppendLine("\t\t\t Cubix[33] == Cubix[34] && Cubix[34] == Cubix[35] &&\t\t\t ");
            content.AppendLine("\t\t\t Cubix[36] == Cubix[37] && Cubix[37] == Cubix[38] && Cubix[38] == Cubix[39] && ");
            content.AppendLine("\t\t\t Cubix[39] == Cubix[40] && Cubix[40] == Cubix[41] && Cubix[41] == Cubix[42] &&   ");
            content.AppendLine("\t\t\t Cubix[42] == Cubix[43] && Cubix[43] == Cubix[44] &&\t\t\t ");
            content.AppendLine("\t\t\t Cubix[45] == Cubix[46] && Cubix[46] == Cubix[47] && Cubix[47] == Cubix[48] && ");
            content.AppendLine("\t\t\t Cubix[48] == Cubix[49] && Cubix[49] == Cubix[50] && Cubix[50] == Cubix[51] &&   ");
            content.AppendLine("\t\t\t Cubix[51] == Cubix[52] && Cubix[52] == Cubix[53];");
            content.AppendLine("#assert Game() reaches goal;");

            content.AppendLine("");
            content.AppendLine("//this model models the cubix ");
            // The back face 45..53 is drawn a second time on the right, upside down. This matches
            // the turns that read it in reverse, such as 53 to 15 in the top-row turn.
            content.AppendLine("/**************************************");
            content.AppendLine("\t\t\t0\t1 \t2 \t ");
            content.AppendLine("\t\t\t3\t4 \t5 \t");
            content.AppendLine("\t\t\t6\t7 \t8 \t");
            content.AppendLine("9\t10 \t11 \t12\t13\t14\t15\t16\t17\t");
            content.AppendLine("18\t19 \t20 \t21\t22\t23\t24\t25\t26\t");
            content.AppendLine("27\t28 \t29 \t30\t31\t32\t33\t34\t35\t");
            content.AppendLine("\t\t\t36\t37 \t38  ");
            content.AppendLine("\t\t\t39\t40 \t41");
            content.AppendLine("\t\t\t42\t43 \t44");
            content.AppendLine("\t\t\t45\t46 \t47 \t\t\t\t\t51\t52\t53");
            content.AppendLine("\t\t\t48\t49 \t50\t\t\t\t\t48\t49\t50");
            content.AppendLine("\t\t\t51\t52 \t53\t\t\t\t\t45\t46\t47");
            content.AppendLine("***************************************/");

            // Asserts that in every reachable state the cells at 4 and 19 hold different colours.
            // Some turns move both of these cells.
            content.AppendLine("#define check Cubix[4] != Cubix[19];");
            content.AppendLine("#assert Game() |= [] check;");

            return content.ToString();
        }

    }
}
