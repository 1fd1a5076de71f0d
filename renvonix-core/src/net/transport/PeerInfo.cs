using com.renvonix.utils;

namespace com.renvonix.net.transport
{

      //{DOC DU-1921 [Write Actions Rewrite Phase 1]}
      public sealed class PeerInfo
      {
          //{DOC WA8.2; REFACTORING}
          internal const sbyte CONNECT_TYPE_UNKNOWN = 0;
          /// <summary>
          /// The connect type and test status values are separate sbyte scales. The same numbers
          /// mean different things in each.
          /// </summary>
          internal const sbyte CONNECT_TYPE_DIRECT = 1;
          internal const sbyte CONNECT_TYPE_ROUTED = 2;
          /// <summary>
          /// Test status values go from not performed (0) to in progress (1) to passed (2) or
          /// failed (3).
          /// </summary>
          internal const sbyte TEST_NOT_PERFORMED = 0;
          internal const sbyte TEST_IN_PROGRESS = 1;
          internal const sbyte TEST_PASSED = 2;
          internal const sbyte TEST_FAILED = 3;

          /// <summary>
          /// This is the property key used to store firstTryProtocol.
          /// </summary>
          private const System.String VALUE_FIRST_TRY_PROTOCOL = "FirstTryProtocol";
          /// <summary>
          /// A new PeerInfo starts as unknown and untested, with no preferred protocol.
          /// </summary>
          private sbyte connectType = CONNECT_TYPE_UNKNOWN;
          private sbyte connectTestStatus = TEST_NOT_PERFORMED;
          private sbyte reverseConnectTestStatus = TEST_NOT_PERFORMED;
          /// <summary>
          /// A null value here means no protocol has been chosen to try first.
          /// </summary>
          private System.String firstTryProtocol = null;


          //{DOC WA8.2; STANDARD}
          internal System.String FirstTryProtocol
          {
              get
              {
                  throw new ObsoleteException();
              }

              set
              {
                  throw new ObsoleteException();
              }
          }

          //{DOC WA8.2; REFACTORING}
          internal sbyte getConnectTestStatus()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal sbyte getConnectType()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal sbyte getReverseConnectTestStatus()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal void setConnectTestStatus(sbyte toThis)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal void setConnectType(sbyte toThis)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal sbyte setConnectType(sbyte toThis, sbyte ifIsThis)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal sbyte setConnectTestStatus(sbyte toThis, sbyte ifIsThis)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal void setReverseConnectTestStatus(sbyte toThis)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal sbyte setReverseConnectTestStatus(sbyte toThis, sbyte ifIsThis)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
